/*
 * Contract for a command shell: it accepts command strings, exposes Prompt, Output and readiness,
 * and raises OnScriptFinished with ScriptFinishedData.
 */
using MVCPluginLib.Data;
using System.IO;

namespace MVCPluginLib.Shell
{
    public delegate void OnScriptFinishedEvent(ScriptFinishedData data);

    public interface IShellProcessor
    {        
        void ProcessCommand(string command);
        string Prompt { get; }
        Stream Output { get; }
        bool ReadyForCommand { get; }

        event OnScriptFinishedEvent OnScriptFinished;
    }
}
