/// <summary>
/// Prices: the upgrade cost of each stat a level (from level 0, 1 and 2), and the maps' prices.
/// </summary>
public class GameData
{
    public static int[] maxspeed = { 1000, 2000, 4000 };
    public static int[] brake = { 800, 1600, 3200 };
    public static int[] fuel = { 800, 1600, 3200 };
    public static int[] acc = { 1000, 2000, 4000 };

    public static int[] map = { 0, 3000 };
}
