using System;
using System.IO;
using TMPro;
using UnityEngine;

/// <summary>Starts the program as a player does and looks up what the tests read.</summary>
static class Play
{
    /// <summary>From a fresh start: Play, then the round's countdown.</summary>
    public static void Round()
    {
        Game.Start();
        Game.Do("click Play Button");
        Game.Wait(3.5f);
    }

    public static GameObject Fighter(int number) => GameObject.Find("Player" + number);
    public static T Of<T>(int number) => Fighter(number).GetComponent<T>();
    public static Animator Animator(int number) => Fighter(number).transform.Find("Rigify_craftshooter").GetComponent<Animator>();
    public static GameObject Prefab(int index) => GameObject.Find("Main Camera").GetComponent<WeaponCreator>().Weapons[index];

    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    public static StringWriter Output()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }
}
