/// <summary>
/// Five states, from Idle to Deffend, with Attack and Deffend last.
/// </summary>
public enum State {Idle, Walk, Rotate, Attack, Deffend}
