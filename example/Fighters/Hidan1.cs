using UnityEngine;

public partial class Prefabs
{
    static void Hidan1(Prefabs p)
    {
    }
}
