using UnityEngine;

public partial class Prefabs
{
    static void KoNaN(Prefabs p)
    {
    }
}
