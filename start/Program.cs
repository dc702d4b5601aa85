// The program's start: plays the host's part on the engine stand-in (data folder, first scene, frames) and prints what the game logged and the menu it shows.
using System;
using System.IO;
using CalveNor.Antistress.Menus;
using CalveNor.Antistress.Models;
using CalveNor.Shared.Loader;
using StandIn;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        Host.Reset(Path.Combine(AppContext.BaseDirectory, "persistentData"));
        GameScenes.Register();
        bool handedOver = GameScenes.RunToMenu();

        // The stand-in has printed each line the game logged as it came.
        Console.WriteLine("--- The game logged " + Host.Log.Count + " lines; after " + Time.frameCount + " frames the loader "
            + (handedOver ? "has handed over to the menu." : "has not handed over."));
        Console.WriteLine("Start consent: " + (GameScenes.ConsentAnswered ? "opened; the player pressed Accept" : "given at an earlier start"));
        var menu = MainMenuLoader.instance;
        Console.WriteLine("Menu: " + (menu != null ? "scene '" + menu.UIScene + "' shown" : "not shown"));
        Console.WriteLine("Toys: the toy list is not in the build yet.");
        Console.WriteLine("Quiet pack: " + (AntistressUser.instance.hasQuietPack ? "unlocked" : "locked"));
        var update = UnityEngine.Object.FindObjectOfType<MenuUpdateRequired>();
        Console.WriteLine("Update required: " + (update != null && update.GetComponent<Animator>().GetBool("Open") ? "shown" : "not shown"));
        return handedOver ? 0 : 1;
    }
}
