// Stand-in for Cinema Director's cutscene: it keeps whether it plays and says so.
using UnityEngine;

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public bool IsPlaying;

        public void Play()
        {
            IsPlaying = true;
            System.Console.WriteLine("cutscene " + gameObject.name + " plays");
        }

        public void Stop()
        {
            IsPlaying = false;
            System.Console.WriteLine("cutscene " + gameObject.name + " stops");
        }
    }
}
