/*
 * Holds a Transform and a list of ints that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Torletia
{
    class FloatingObject
    {
        public Transform t;
        public List<int> vertices = new List<int>();
    }
}
