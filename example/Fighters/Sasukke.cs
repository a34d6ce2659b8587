using UnityEngine;

public partial class Prefabs
{
    static void Sasukke(Prefabs p)
    {
    }
}
