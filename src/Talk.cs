/*
 * Hands text to a speech synthesizer, which speaks it without blocking the caller.
 */
using System.Speech.Synthesis;

namespace RQCharacterWindows
{
    public class Talk
    {
        private SpeechSynthesizer synth = new SpeechSynthesizer();

        public void SaySomething(string stText)
        {
            synth.SpeakAsync(stText);
        }
    }
}
