/// <summary>
/// Four attack phases, in the order Init, Pre, Attack, Post.
/// </summary>
public enum AttackState {Init, Pre, Attack, Post}
