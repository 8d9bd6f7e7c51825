/*
 * Orders Transform objects by name; a non-Transform argument throws on the cast.
 */
using UnityEngine;
using System.Collections;

public class GameObjectNameComparer : IComparer
{		
    int IComparer.Compare( System.Object a, System.Object b )
    {
        return ( (Transform)a ).name.CompareTo( ( (Transform)b ).name );
    }
}
