using UnityEngine;

public partial class Prefabs
{
    static void Jiraiyya(Prefabs p)
    {
    }
}
