using UnityEngine;

// NOTE ON/OFFされるだけ
public class GUIFilmGrain : MonoBehaviour
{
}
