/// <summary>
/// A parameterless delegate type with no return value, for game actions.
/// </summary>
public delegate void GameAction();
