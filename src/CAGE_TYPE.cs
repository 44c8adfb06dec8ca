/// <summary>
/// Cage kinds: either none or a single kind, CAGE_1.
/// </summary>
public enum CAGE_TYPE
{
  NONE = 0,
  CAGE_1 = 1,
};
