// Stand-in for the appC SDK (ads and the appC Cloud gamers leaderboard): writes what it would send
// or show. The closing cut-in ends the app, as on the phone.
using System;
using UnityEngine;

public static class AppC
{
    public enum CutinView
    {
        Default
    }

    public static class Gamers
    {
        public static void Start() => Console.WriteLine("appC: gamers start");

        public static void SetLeaderBoard(int id, int score) => Console.WriteLine("appC: leaderboard " + id + " score " + score);

        public static void OpenGamersView() => Console.WriteLine("appC: gamers view");
    }

    public static void ShowCutinViewFinish_Android(CutinView view)
    {
        Console.WriteLine("appC: cut-in " + view);
        Application.Quit();
    }
}
