using System.Collections.Generic;
using UnityEngine;

// The menu's open panels, the latest on top: OnBackPressed walks back through them.
public static class BackStack
{
    public static Stack<GameObject> stack = new Stack<GameObject>();
}
