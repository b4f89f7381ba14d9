/// <summary>
/// Delegate type for callbacks that receive a Block and return nothing.
/// </summary>
public delegate void BlockBroken(Block block);
