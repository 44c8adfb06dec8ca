/// <summary>
/// Search direction: none, along a row or along a column.
/// </summary>
public enum FIND_DIRECTION
{
  NONE = 0,
  ROW = 1,
  COLUMN = 2
};
