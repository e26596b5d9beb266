/*
 * Base receiver for platform callbacks. A static gameInterface slot holds the active instance, and
 * two static actions hold pending reward and payment continuations; the virtual handlers here do
 * nothing.
 */
using System;

public class GameInterface
{
    public static int fr = -1;
    public static GameInterface gameInterface = null;

    public static Action rewardAction;
    public static Action payAction;

    public void SetInterface(GameInterface instance)
    {
        // This is an instance method but it writes the shared static slot, so the last instance
        // registered receives all callbacks.
        gameInterface = instance;
    }

    public virtual void Reward(string rewardItem)
    {

    }

    public virtual void Pay(string pId)
    {

    }

    public virtual void Payed(string pId)
    {

    }

    public virtual void Owned(string ownedItem)
    {

    }
}
