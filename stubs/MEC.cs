// Stand-in for the MEC coroutine plug-in: coroutines of IEnumerator<float> that yield the time at
// which to resume, run in the Update or LateUpdate part of the frame step.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public enum Segment { Update, LateUpdate }

    /// <summary>Names one running coroutine, so that it can be stopped.</summary>
    public struct CoroutineHandle { internal object routine; }

    public static class Timing
    {
        class Routine
        {
            public IEnumerator<float> steps;
            public Segment segment;
        }

        static readonly List<Routine> s_Routines = new List<Routine>();

        public static float LocalTime { get { return Time.time; } }

        /// <summary>Runs the first step at once; the rest in the frame step when their time has come.</summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment = Segment.Update)
        {
            Routine r = new Routine { steps = coroutine, segment = segment };
            if (Next(r)) s_Routines.Add(r);
            return new CoroutineHandle { routine = r };
        }

        /// <summary>Stops the coroutine before its next step; an ended or empty handle stops nothing.</summary>
        public static void KillCoroutines(CoroutineHandle handle) { s_Routines.Remove(handle.routine as Routine); }

        /// <summary>The time at which the coroutine that yields it resumes.</summary>
        public static float WaitForSeconds(float waitTime) { return LocalTime + waitTime; }

        internal static void Run(Segment segment)
        {
            foreach (Routine r in s_Routines.ToArray())
                if (s_Routines.Contains(r) && r.segment == segment && Time.time + 1e-4f >= r.steps.Current && !Next(r)) s_Routines.Remove(r);
        }

        static bool Next(Routine r)
        {
            try { return r.steps.MoveNext(); }
            catch (System.Exception e) { Debug.LogException(e); return false; }
        }

        internal static void Clear() { s_Routines.Clear(); }
    }
}
