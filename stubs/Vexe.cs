// Stand-in for Vexe (Vexe.Runtime.Types): its behaviours are plain MonoBehaviours here, and Show only
// marks a method that the editor would show as a button.
using System;
using UnityEngine;

namespace Vexe.Runtime.Types
{
    public class BaseBehaviour : MonoBehaviour { }

    public class BetterBehaviour : BaseBehaviour { }

    public class ShowAttribute : Attribute { }
}
