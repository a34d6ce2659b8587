using UnityEngine;

public partial class Prefabs
{
    static void Orochim(Prefabs p)
    {
    }
}
