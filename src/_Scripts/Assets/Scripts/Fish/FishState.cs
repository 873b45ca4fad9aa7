/// <summary>
/// Three fish states: Idle, Walk and Rotate.
/// </summary>
public enum FishState {Idle, Walk, Rotate}
