/// <summary>
/// Waffle kinds: none, or WAFFLE_1 to WAFFLE_3 with values 1 to 3.
/// </summary>
public enum WAFFLE_TYPE
{
  NONE = 0,
  WAFFLE_1 = 1,
  WAFFLE_2 = 2,
  WAFFLE_3 = 3
};
