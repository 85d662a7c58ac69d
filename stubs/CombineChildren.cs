// Stand-in for the Standard Assets mesh combiner: a plain MonoBehaviour; there are no meshes.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
}
