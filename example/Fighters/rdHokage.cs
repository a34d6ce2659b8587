using UnityEngine;

public partial class Prefabs
{
    static void rdHokage(Prefabs p)
    {
    }
}
