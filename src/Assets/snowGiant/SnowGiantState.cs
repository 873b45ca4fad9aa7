/// <summary>
/// Eleven states a snow giant can be in, from Idle through Die.
/// </summary>
public enum SnowGiantState {Idle, Walk, Rotating, PreJump, Jump, PostJump, Landing, Attack, PostAttack, Deffend, Die}
