/// <summary>
/// Swap direction: none, or one of four sides numbered clockwise from TOP.
/// </summary>
public enum SWAP_DIRECTION
{
  NONE = 0,
  TOP = 1,
  RIGHT = 2,
  BOTTOM = 3,
  LEFT = 4
};
