/// <summary>
/// Map level status: locked, current or opened; OPENED implicitly takes value 2.
/// </summary>
public enum MAP_LEVEL_STATUS
{
  LOCKED = 0,
  CURRENT = 1,
  OPENED
};
