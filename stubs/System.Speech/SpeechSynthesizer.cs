// Stand-in for System.Speech, which Mono does not have: instead of speaking, the synthesizer
// writes each utterance to standard output. EasyLearn uses it on every system but Windows.
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine("[speech] " + textToSpeak);
        }
    }
}
