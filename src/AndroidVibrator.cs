/*
 * Vibrates with Unity's default handheld vibration whatever VibrateType is passed; setup and
 * release do nothing.
 */
using UnityEngine;

    public class AndroidVibrator : IVibrate
    {
        public void Initialize()
        {
            
        }

        public void PlayVibrate(VibrateType Type)
        {
            Handheld.Vibrate();
        }

        public void Release()
        {
        }
    }
