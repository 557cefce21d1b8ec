/*
 * Turns one spoken phrase into text. StartListening starts an Android SpeechRecognizer with a
 * free-form, single-result intent and returns a task. A listener completes that task with the top
 * match, or with an empty string when there is no match or the recognizer reports an error. A
 * failure to start also yields an empty string.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech;
using SelviRo.Core;
using SelviRo.Core.Services;
using Java.Lang;
using Application = Android.App.Application;

namespace SelviRo.Droid.Renderers
{
    public class SpeechRecognition : ISpeechRecognition
    {
        public SpeechRecognition()

        {
        }

        public System.Threading.Tasks.Task<string> StartListening()
        {
            // TaskCompletionSource turns the callback-based recognizer into something awaitable;
            // only the listener or the catch below completes it.
            var promise = new System.Threading.Tasks.TaskCompletionSource<string>();

            try
            {
                var voiceRecogIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);

                voiceRecogIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                voiceRecogIntent.PutExtra(RecognizerIntent.ExtraPrompt, "Speak something...");
                // Asks for at most one candidate, which is why OnResults reads only matches[0].
                voiceRecogIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);

                SpeechRecognizer speechRecognizer = SpeechRecognizer.CreateSpeechRecognizer(Application.Context);
                speechRecognizer.SetRecognitionListener(new SpeechRecognitionListener(promise));
                speechRecognizer.StartListening(voiceRecogIntent);
                return promise.Task;
            }
            catch (System.Exception ex)
            {
                // A start failure returns an already-completed task holding an empty string, not a
                // faulted task.
                promise.SetResult(string.Empty);
                return promise.Task;
            }
        }

        private class SpeechRecognitionListener : Java.Lang.Object, IRecognitionListener
        {
            System.Threading.Tasks.TaskCompletionSource<string> tcs;

            public SpeechRecognitionListener (System.Threading.Tasks.TaskCompletionSource<string> tcs)
            {
                this.tcs = tcs;
            }

            public void OnResults(Bundle results)
            {
                var matches = results.GetStringArrayList(SpeechRecognizer.ResultsRecognition);
                var result = string.Empty;
                if (matches != null && matches.Count > 0)
                {
                    result = matches [0];
                    // SetResult throws if the task is already complete, whereas OnError uses
                    // TrySetResult, which ignores a second completion.
                    tcs.SetResult (result);
                    return;
                }
                tcs.SetResult(string.Empty);
            }

            public void OnError(SpeechRecognizerError error)
            {
                tcs.TrySetResult(string.Empty);
            }

            /// <summary>
            /// The remaining callbacks are required by IRecognitionListener and do nothing here.
            /// </summary>
            public void OnBeginningOfSpeech() { }
            public void OnBufferReceived(byte[] buffer) { }
            public void OnEndOfSpeech() { }
            public void OnEvent(int eventType, Bundle @params) { }
            public void OnPartialResults(Bundle partialResults) { }
            public void OnReadyForSpeech(Bundle @params) { }
            public void OnRmsChanged(float rmsdB) { }

        }
    }
}
