// stand-in for the Windows speech engine (System.Speech), which Mono does not have:
// only the members that Talk calls, and it writes the text to standard output instead of speaking it
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void SpeakAsync(string textToSpeak)
        {
            // a null text prints an empty line here, where the real class throws
            // ArgumentNullException.
            Console.WriteLine(textToSpeak);
        }
    }
}
