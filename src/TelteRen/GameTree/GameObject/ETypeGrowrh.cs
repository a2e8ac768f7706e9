namespace TelteRen.GameTree.GameObject
{
  /// <summary>
  /// Which way a root may grow into a cell, as the object on it answers.
  /// </summary>
  public enum ETypeGrowrh
  {
    none,
    up,
    down,
    forward,
    laterally
  }
}
