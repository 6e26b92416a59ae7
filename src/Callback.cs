/// <summary>
/// Parameterless callback, e.g. the action run after a sign-in.
/// </summary>
public delegate void Callback();
