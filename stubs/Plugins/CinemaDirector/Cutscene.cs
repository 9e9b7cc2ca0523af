// Stands in for the Cinema Director cutscene plug-in (CinemaDirector.Cutscene): the cutscene
// timelines are editor assets that are not here, so the component only logs what it is asked to do.
using UnityEngine;

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public void InitLoadScene()
        {
            PluginLog.Call("CinemaDirector", "InitLoadScene " + name);
        }

        public void Play()
        {
            PluginLog.Call("CinemaDirector", "Play " + name);
        }
    }
}
