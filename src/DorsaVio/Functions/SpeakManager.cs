using System;
using System.Speech.Synthesis;

namespace DorsaVio.Functions
{
    /// <summary>
    /// Speaks texts with System.Speech. The synthesizer is created in the method that speaks, so
    /// creating the manager needs no speech engine.
    /// </summary>
    public class SpeakManager
    {
        public enum SpeakState
        {
            speak
        }

        /// <summary>
        /// Starts speaking the text and returns at once. The volume is on ConfigManager's 0-10
        /// scale; the voice is ConfigManager's __textToSpeakName when it is set.
        /// </summary>
        public void                     _speakAsync(string text, int volume, SpeakState speakState)
        {
            try
            {
                if (!string.IsNullOrEmpty(text) && speakState == SpeakState.speak)
                {
                    SpeechSynthesizer   synthesizer = new SpeechSynthesizer();

                    synthesizer.Volume = Math.Max(0, Math.Min(100, volume * 10));

                    if (!string.IsNullOrEmpty(RunTime._configManager.__textToSpeakName))
                    {
                        synthesizer.SelectVoice(RunTime._configManager.__textToSpeakName);
                    }

                    synthesizer.SpeakCompleted += delegate { synthesizer.Dispose(); };
                    synthesizer.SpeakAsync(text);
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("SpeakManager", "_speakAsync", ex);
            }
        }
    }
}
