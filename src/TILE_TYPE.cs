/// <summary>
/// Tile kinds numbered 0 to 3: none, pass-through, light or DARD_TILE.
/// </summary>
public enum TILE_TYPE
{
  NONE = 0,
  PASS_THROUGH = 1,
  LIGHT_TILE = 2,
  DARD_TILE = 3
};
