// Stand-in for the UI plug-in's button effect (TomatoPlugin.ButtonScale): nothing the game calls
// beyond enabled.
using UnityEngine;

namespace TomatoPlugin
{
    public class ButtonScale : MonoBehaviour { }
}
