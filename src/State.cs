/// <summary>
/// Three modes: lines, fork and other.
/// </summary>
public enum State {lines , fork,other };
