using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    public static CarManager Instance = new CarManager();

    // id, price, then the base MaxSpeed, Brake, Fuel and Acc; at level 3 they stay within the
    // garage's bars (200, 20, 10, 10).
    public List<Car> cars = new List<Car>
    {
        new Car(0, 0, 110, 8, 4, 3),
        new Car(1, 5000, 115, 9, 4, 4),
        new Car(2, 10000, 120, 10, 5, 4),
        new Car(3, 20000, 125, 11, 5, 5),
        new Car(4, 30000, 130, 12, 6, 6),
        new Car(5, 50000, 140, 14, 7, 7),
    };

    // The colour being tried on the shown car.
    public Color currentColor;

    public Car currentCar
    {
        get { return cars[PlayerPrefs.GetInt("CurrentCar", 0)]; }
        set { PlayerPrefs.SetInt("CurrentCar", value.id); }
    }

    /// <summary>
    /// Ends a run: any car flagged as a trial restores RecoCarView.preCar as the current car; every
    /// trial flag is cleared, so a trial lasts one game.
    /// </summary>
    public void EndTrial()
    {
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].isTry)
            {
                currentCar = cars[RecoCarView.preCar];
            }
            cars[i].isTry = false;
        }
    }

    public Car GetNextCar()
    {
        currentCar = cars[(currentCar.id + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        currentCar = cars[(currentCar.id + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}
