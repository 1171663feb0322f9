// The host's part for the main menu ("Config" scene): builds the objects the scripts need, runs
// frames, claims the daily reward and prints the gold before and after.
using System;
using UnityEngine;

class Program
{
    static void Main()
    {
        Host.Scenes["Config"] = () =>
        {
            var panel = new GameObject("Panel");
            panel.AddComponent<ShowDaily>();
            var gold = new GameObject("GoldLabel");
            gold.AddComponent<UILabel>();
            gold.AddComponent<GoldLabel>();
            gold.transform.parent = panel.transform;
        };
        Application.LoadLevel("Config");
        Host.Frame(2);
        UILabel label = GameObject.Find("Panel/GoldLabel").GetComponent<UILabel>();
        Console.WriteLine("Gold before: " + label.text);

        GameObject claim = GameObject.Find("Panel/DailyDialogue(Clone)/DailyContent/GetDaily");
        if (claim == null)
        {
            Console.WriteLine("No daily reward today.");
            return;
        }
        Console.WriteLine("Daily reward: " + claim.GetComponent<GetDaily>().GetGloldCount);
        claim.SendMessage("OnPress", true);
        claim.SendMessage("OnClick");
        Host.Frame(2);
        Console.WriteLine("Gold after: " + label.text);
    }
}
