using UnityEngine;

public partial class Prefabs
{
    static void Kakashii(Prefabs p)
    {
    }
}
