using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's player loop is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh game scene, built by example/ as the player loads it.</summary>
public abstract class Play
{
    protected Play()
    {
        Player.log.Clear();
        Program.Start(1);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    protected static int Logged(string line) => Player.log.Count(l => l == line);

    protected static QuestManager Quests => Get<QuestManager>("GameManager");
}
