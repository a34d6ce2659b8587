using UnityEngine;

public partial class Prefabs
{
    static void Sasori(Prefabs p)
    {
    }
}
