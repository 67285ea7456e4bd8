/*
 * Keeps one process-wide boolean per DialogFlag value, which callers set and read by enum or by a
 * name converted through GetEnumFromString. Every flag starts false when the class is first used.
 */
using UnityEngine;

public static class PublicEnums 
{ 

    public enum DialogFlag
    {
        EMPTY ,
        LouiseDialogFinished ,
        Coordinatesfound ,
        Lee_Questrecieved ,
        Lee_Questdone ,
        Compas_Questrecieved ,
        Compass,
        Lee_Interviewrdy ,
        Lee_Interviewdone ,
        Lemon1_Quest_started ,
        Lemon2_Quest_started ,
        Lemon2_Quest_finished ,
        Lemon_in_Inventory ,
        Lemon_give_away ,
        Lemons_Option1,
        Lemons_Option2,
        Lemons_Option3,
        Laptop_in_inventory ,
        Iron_Quest_started ,
        Iron_Quest_finished ,
        Duck_Quest_started ,
        Duck_Quest_finished ,
        Duck_in_inventory ,
        Interview_done ,
        Iron_in_inventory ,
        Iron_give_away ,
        Laptop_give_away ,
        LaptopFixed_get ,
        Laptop_quest_finished ,
        LaptopFixed_in_inventory ,
        Laptop_quest_started ,
        Louise_Interview_done ,
        LaptopBroken_get ,
        LaptopFixed_give_away ,
        Sin_Questrecieved ,
        Calibration_done ,
        Compass_give_away,
        Duck_give_away,
        Sticker,
        /// <summary>
        /// As the last member, its value equals the number of flags before it, so it sizes the
        /// table and is not itself a valid index.
        /// </summary>
        MAXDIALOGFLAG
    }

    static bool[] _flags;

    static PublicEnums()
    {
        // With EMPTY at 0 and Sticker at 38, MAXDIALOGFLAG is 39, giving slots 0 to 38.
        _flags = new bool[(int)DialogFlag.MAXDIALOGFLAG];

        for(int i = 0; i < (int)DialogFlag.MAXDIALOGFLAG; i++)
        {
            _flags[i] = false;
        }
    }

    public static DialogFlag GetEnumFromString(string enumName)
    {
        // Enum.Parse matches case-sensitively and throws for a name that is not a member.
        return (DialogFlag)System.Enum.Parse(typeof(DialogFlag), enumName);
    }

    public static void SetDialogFlag(DialogFlag flag, bool value)
    {
        // The enum value is the array index, so MAXDIALOGFLAG or an out-of-range cast value throws
        // IndexOutOfRangeException.
        _flags[(int)flag] = value;
        Debug.Log("Set " + flag + " to " + value);
    }

    public static bool GetDialogFlag(DialogFlag flag)
    {
        return _flags[(int)flag];
    }
}
