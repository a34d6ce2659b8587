using UnityEngine;

public partial class Prefabs
{
    static void ShiS(Prefabs p)
    {
    }
}
