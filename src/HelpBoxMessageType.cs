/// <summary>
/// Four help box message kinds, with None first at value zero.
/// </summary>
public enum HelpBoxMessageType { None, Info, Warning, Error }
