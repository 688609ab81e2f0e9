/*
 * Declares shared types for the Chronos namespace: enums for timeline mode, time state, area clock
 * mode and clock blending, three delegate shapes, a struct of four wind zone speed values, and
 * interfaces for recorders, physics timers and area clocks. Only declarations appear here, with no
 * behavior.
 */
using UnityEngine;

namespace Chronos {
    public enum TimelineMode {
        Local,  
        Global, 
    }

    public enum TimeState {
        Accelerated,
        Normal,
        Slowed,
        Paused,
        Reversed,
    }

    /// <summary>
    /// ForwardAction returns an object and BackwardAction takes one as its parameter, so the value
    /// one produces matches the type the other accepts.
    /// </summary>
    public delegate void BackwardAction(object transfer);

    public delegate void ForwardOnlyAction();

    public delegate object ForwardAction();

    public struct WindZoneSpeeds {
        public float main;
        public float turbulence;
        public float pulseMagnitude;
        public float pulseFrequency;
    }

    public interface IRecorder {

        void SetRecording(float duration, float interval);

        int EstimateMemoryUsage();
    }

    public interface IPhysicsTimer {

        bool isKinematic { get; set; }

      
        float mass { get; set; }

        float drag { get; set; }


        float angularDrag { get; set; }
    }

    public enum AreaClockMode {
        Instant,
        PointToEdge,
        DistanceFromEntry,
    }

    public enum ClockBlend {
        Multiplicative,
        Additive,
    }

    public interface IAreaClock {

        float TimeScale(Timeline timeline);

        void Release(Timeline timeline);

        void ReleaseAll();

        bool ContainsPoint(Vector3 point);

        float timeScale { get; }

        AreaClockMode mode { get; }

        ClockBlend innerBlend { get; set; }
    }

}
