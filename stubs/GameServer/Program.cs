// Starts the game-server stand-in on the address of the first row of version/connection.xml and
// runs its frames until it is stopped.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        var server = GameServer.Start();
        Console.WriteLine("Game server stand-in listening on " + server.m_IP + ":" + server.m_Port);
        while (true)
        {
            Engine.Frame(1f / 60);
            Thread.Sleep(16);
        }
    }
}
