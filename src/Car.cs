using UnityEngine;

/// <summary>
/// A car: its base stats, raised by each upgrade level (0 to 3). The lock and the levels are kept in
/// PlayerPrefs under the car's name; its colour with PreviewLabs.PlayerPrefs.
/// </summary>
public class Car
{
    public const int MaxLevel = 3;

    public int id;
    public string name;
    public int price;
    public Color color;
    // A locked car tried for one run.
    public bool isTry;

    int speed, brake, fuel, acc;

    public Car(int id, int price, int speed, int brake, int fuel, int acc)
    {
        this.id = id;
        this.name = "car" + id;
        this.price = price;
        this.speed = speed;
        this.brake = brake;
        this.fuel = fuel;
        this.acc = acc;
        color = PreviewLabs.PlayerPrefs.GetColor(name, Color.white);
    }

    public bool Locked
    {
        get { return PlayerPrefs.GetInt(name + "Locked", id == 0 ? 0 : 1) == 1; }
        set { PlayerPrefs.SetInt(name + "Locked", value ? 1 : 0); }
    }

    public int SpeedLevel { get { return PlayerPrefs.GetInt(name + "SpeedLevel", 0); } set { PlayerPrefs.SetInt(name + "SpeedLevel", value); } }
    public int BrakeLevel { get { return PlayerPrefs.GetInt(name + "BrakeLevel", 0); } set { PlayerPrefs.SetInt(name + "BrakeLevel", value); } }
    public int FuelLevel { get { return PlayerPrefs.GetInt(name + "FuelLevel", 0); } set { PlayerPrefs.SetInt(name + "FuelLevel", value); } }
    public int AccLevel { get { return PlayerPrefs.GetInt(name + "AccLevel", 0); } set { PlayerPrefs.SetInt(name + "AccLevel", value); } }

    public int MaxSpeed { get { return speed + 20 * SpeedLevel; } }
    public int Brake { get { return brake + 2 * BrakeLevel; } }
    public int Fuel { get { return fuel + FuelLevel; } }
    public int Acc { get { return acc + AccLevel; } }

    // The cost of the next level; 0 once the stat is at its highest.
    public int NextSpeedCoins { get { return NextCoins(GameData.maxspeed, SpeedLevel); } }
    public int NextBrakeCoins { get { return NextCoins(GameData.brake, BrakeLevel); } }
    public int NextFuelCoins { get { return NextCoins(GameData.fuel, FuelLevel); } }
    public int NextAccCoins { get { return NextCoins(GameData.acc, AccLevel); } }

    static int NextCoins(int[] costs, int level)
    {
        return level < MaxLevel ? costs[level] : 0;
    }
}
