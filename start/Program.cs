// The program's start: plays the host's part on the engine stand-in (data folder, first scene, frames) and prints what the game logged and the menu it shows.
using System;
using System.IO;
using System.Linq;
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
        // The device's free memory, which the ads' start reads when there is no connection.
        Host.SetFreeMemory(2048);
        GameScenes.Register();
        bool handedOver = GameScenes.RunToMenu();
        int frames = Time.frameCount;
        // The menu's first frames, in which its banner loads.
        Host.Step(5);

        // The stand-in has printed each line the game logged as it came.
        Console.WriteLine("--- The game logged " + Host.Log.Count + " lines; after " + frames + " frames the loader "
            + (handedOver ? "has handed over to the menu." : "has not handed over."));
        Console.WriteLine("Start consent: " + (GameScenes.ConsentAnswered ? "opened; the player pressed Accept" : "given at an earlier start"));
        var menu = MainMenuLoader.instance;
        Console.WriteLine("Menu: " + (menu != null ? "scene '" + menu.UIScene + "' shown" : "not shown"));
        var items = ToyList.Instance.GetComponentsInChildren<CalveNor.Antistress.UI.ToyListItem>();
        Console.WriteLine("Toys: " + string.Join(", ", items.Select(i => i.toyId + (i.star.gameObject.activeSelf ? " (favourite)" : ""))));
        Console.WriteLine("Quiet pack: " + (AntistressUser.instance.hasQuietPack ? "unlocked" : "locked")
            + (UnityEngine.Object.FindObjectOfType<OverlayQuietPack>() != null ? ", its overlay shown" : ""));
        var promozione = UnityEngine.Object.FindObjectOfType<CrossPromotion>();
        Console.WriteLine("App starts: " + AntistressUser.instance.appStarts + "; cross promotion: "
            + (promozione.interfaccia.activeSelf ? "shown (" + promozione.scrittaNomeGioco.testo + ")" : "not shown (from start " + promozione.accensioniNecessarie + ")"));
        Console.WriteLine("Banner: " + (Host.AdsShown.Any(ad => ad.kind == "banner") ? "shown" : "not shown"));
        var update = UnityEngine.Object.FindObjectOfType<MenuUpdateRequired>();
        Console.WriteLine("Update required: " + (update != null && update.GetComponent<Animator>().GetBool("Open") ? "shown" : "not shown"));
        return handedOver ? 0 : 1;
    }
}
