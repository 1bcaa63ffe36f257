/*
 * Runs R and Python scripts for a widget as external processes and collects what they produce in
 * the system temp folder. SaveScript and SaveData write temp_<id>.<ext> and a
 * <prefix>Input_<id>.csv file. The Run methods then check that the interpreter can be found,
 * launch it on that script file, and write an HTML page that shows either the collected error text
 * or a PNG named after the widget. The first check of each interpreter is cached, and so is a
 * successful Python module install. Every generated path must resolve inside the temp folder.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Analytics;
using System;
using System.IO;
using System.Diagnostics;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    public class ScriptEvaluator : ScriptEvaluatorBase
    {
        /// <summary>
        /// Shared by all instances; used to record interpreter lookup failures.
        /// </summary>
        private static ILogger logger = LoggerFactory.Instance.GetLogger("ScriptEvaluator");

        private string _pythonConfiguredPath;
        private string _rConfiguredPath;

        /// <summary>
        /// Both start null. The first check fills them, and after that the interpreter is never
        /// looked up again, even if the configured paths change.
        /// </summary>
        private ScriptingLanguageSetupStatus rSetupStatus;
        private ScriptingLanguageSetupStatus pythonSetupStatus;

        /// <summary>
        /// Python source run once before the first Python script. For pandas and matplotlib it
        /// installs any that are missing through pip, and it writes an "Error:" line to standard
        /// error if an install fails. RunProcessAsync picks up lines that start with "Error:".
        /// </summary>
        private const string PythonModulesInstall = "\r\n\r\nimport pip._internal as pip\r\nimport pkg_resources\r\nimport sys\r\nimport os\r\n\r\nrequired_pkgs = ['pandas', 'matplotlib']\r\ninstalled_pkgs = [d.key for d in pkg_resources.working_set]\r\n\r\nfor package in required_pkgs:\r\n    if package not in installed_pkgs:\r\n        if os.system('python -m pip install ' + package) != 0:\r\n            sys.stderr.write('Error: The required module, ' + package + ' is missing, please install manually using pip.<br />')\r\n            sys.stderr.flush()";
        /// <summary>
        /// Set only after the install script finishes with no error text, so a failed install is
        /// retried on the next Python run.
        /// </summary>
        private bool PythonHasRequiredModules = false;

        /// <summary>
        /// Static, so interpreter checks on every instance run one at a time.
        /// </summary>
        private static readonly object setupLock = new object();
        private static readonly string RExecutableName = "rscript.exe";
        private static readonly string PythonExecutableName = "python.exe";

        public string PythonConfiguredPath
        {
            get
            {
                return _pythonConfiguredPath;
            }
            set
            {
                _pythonConfiguredPath = value;
            }
        }

        public string RConfiguredPath
        {
            get
            {
                return _rConfiguredPath;
            }
            set
            {
                _rConfiguredPath = value;
            }
        }

        /// <summary>
        /// The base class reads this to decide where scripts and data go. Every path built here
        /// goes through GetPathInTempFolder, which checks it against this folder.
        /// </summary>
        protected override string TempPath
        {
            get
            {
                return System.IO.Path.GetTempPath();
            }
        }

        /// <summary>
        /// Writes the result page only when no file exists at path. The Run methods delete the file
        /// first so each run writes a new page. The page holds either the error text in a pre block
        /// or a centered img tag pointing at imgPath relative to the page. The error text and
        /// imgStyle are inserted without escaping.
        /// </summary>
        private void SaveOutputFile(string path, string imgPath, string errorOutput, string imgStyle)
        {
            if (File.Exists(path))
            {
                return;
            }
            else
            {
                using (StreamWriter outputFile = File.CreateText(path))
                {
                    outputFile.WriteLine(" <html>");
                    outputFile.WriteLine("<body>");
                    if (errorOutput != null)
                    {
                        outputFile.WriteLine("<pre>" + errorOutput + "</pre>");
                    }
                    else
                    {
                        // A null style would otherwise insert nothing inside the tag; an empty
                        // string keeps the markup the same either way.
                        if (imgStyle == null)
                        {
                            imgStyle = "";
                        }
                        outputFile.WriteLine($"<p style=\"text-align:center;\"><img src=\"{imgPath}\" {imgStyle}></p>");
                    }
                    outputFile.WriteLine("</body>");
                    outputFile.WriteLine("</html>");
                }
            }
        }

        /// <summary>
        /// Returns null when rscript can be run, or an error message otherwise. The answer is
        /// computed once under setupLock and then reused, so a failed lookup keeps failing until
        /// this instance is replaced.
        /// </summary>
        private string CheckRSetup()
        {
            lock (setupLock)
            {
                if (rSetupStatus == null)
                {
                    // A configured path takes priority; when RConfiguredPath is null or empty,
                    // GetRInstallPath supplies the directory to look in.
                    string rPath = String.IsNullOrEmpty(RConfiguredPath) ? GetRInstallPath() : RConfiguredPath;
                    rSetupStatus = GetScriptingLanguageSetupStatus(rPath, RExecutableName, "--version");
                }
                return rSetupStatus.SetupError;
            }
        }

        /// <summary>
        /// Same caching as CheckRSetup, using python.exe and PythonConfiguredPath.
        /// </summary>
        private string CheckPythonSetup()
        {
            lock (setupLock)
            {
                if (pythonSetupStatus == null)
                {
                    string pyPath = String.IsNullOrEmpty(PythonConfiguredPath) ? GetPythonInstallPath() : PythonConfiguredPath;
                    pythonSetupStatus = GetScriptingLanguageSetupStatus(pyPath, PythonExecutableName, "--version");
                }
                return pythonSetupStatus.SetupError;
            }
        }

        /// <summary>
        /// Looks for executableName in the expanded directory first. If it is not there, the bare
        /// name is run with testArguments so the system can find it on the PATH. Exit code 0 means
        /// the bare name works and is used from then on. Any other exit code, or a failure to
        /// start, produces a status that carries an error message and no executable path.
        /// </summary>
        private ScriptingLanguageSetupStatus GetScriptingLanguageSetupStatus(string defaultLocation, string executableName, string testArguments)
        {
            // Environment variables are expanded so a configured location such as
            // %ProgramFiles%\R\bin works.
            defaultLocation = GetExpandedLocation(defaultLocation);
            string scriptPath = System.IO.Path.Combine(defaultLocation, executableName);
            if (!File.Exists(scriptPath))
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = executableName;
                processStartInfo.Arguments = testArguments;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process testProcess = new Process { StartInfo = processStartInfo };
                try
                {
                    testProcess.Start();
                    testProcess.WaitForExit();
                    if (testProcess.ExitCode == 0)
                    {
                        // The status keeps just the name, so later runs also rely on the PATH to
                        // find the interpreter.
                        scriptPath = executableName;
                    }
                    else
                    {
                        logger.Error($"Unexpected exit code running {executableName}: {testProcess.ExitCode}");
                        scriptPath = null;
                    }

                }
                catch (Exception e)
                {
                    logger.Error($"{executableName} not found in PATH: {e}");
                    scriptPath = null;
                }
            }
            if (scriptPath == null)
            {
                return new ScriptingLanguageSetupStatus(null, executableName + " not found in system PATH or default location: " + defaultLocation);
            }
            else
            {
                return new ScriptingLanguageSetupStatus(scriptPath, null);
            }
        }

        public static string GetPythonInstallPath(int major = 3)
        {
            return "";
        }

        public static string GetRInstallPath()
        {
            return "";
        }

        /// <summary>
        /// Checks for the interpreter file under interpreterPath. For "R" that is
        /// "\bin\rscript.exe" and for any other language "\python.exe", so "C:\R" gives
        /// "C:\R\bin\rscript.exe". The language test is case-sensitive, so "r" is treated as
        /// Python.
        /// </summary>
        public static bool VerifyInterpreterLocation(string language, string interpreterPath)
        {
			string Script; 
			
			// The suffix is added with no separator check, so interpreterPath must not end with a
			// backslash.
			Script = language.Equals("R") ? "\\bin\\rscript.exe" : "\\python.exe";


			if (!NativeFileUtility.FileExists(interpreterPath + Script))
            {
                return false;
            }
            else {
                return true;
            }

        }

        private static string GetExpandedLocation(string location)
        {
            return System.Environment.ExpandEnvironmentVariables(location);
        }

        /// <summary>
        /// Removes any double quotes from the value and wraps the rest in quotes, so a\"b becomes
        /// \"ab\" and the path stays a single argument even if it contains spaces.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + value.Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Throws ArgumentException when the fully resolved path is not under the temp folder. The
        /// comparison ignores case, and a separator is added to the base first so a sibling folder
        /// such as Temp2 does not pass as Temp. The path is returned unchanged, not its resolved
        /// form.
        /// </summary>
        private string GetPathInTempFolder(string path)
        {
            string basePath = System.IO.Path.GetFullPath(TempPath);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            string fullPath = System.IO.Path.GetFullPath(path);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Path is outside the temporary folder: " + path);
            }
            return path;
        }

        protected override void RunRScript(string widgetId, DoubleStringBlock completion)
        {
            // The widget id becomes part of every file name, so an id whose ../ segments climb out
            // of the temp folder is rejected here before any file is touched.
            string outputFile = GetPathInTempFolder(TempPath.Replace("\\", "/") + "/ROutput_" + widgetId + ".html");

            // Clears the previous page so that SaveOutputFile, which never overwrites, writes this
            // run's result.
            File.Delete(outputFile);
            string setupError = CheckRSetup();
            if (setupError != null)
            {
                SaveOutputFile(outputFile, null, setupError, null);
                completion(outputFile, setupError);
            }
            else
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = rSetupStatus.ExecutablePath;
                // Runs the temp_<id>.r file that SaveScript wrote. That file must exist before
                // this runs.
                startInfo.Arguments = QuoteArgument(GetPathInTempFolder(TempPath + "\\temp_" + widgetId + ".r"));

                RunProcessAsync(startInfo, errorOutput =>
                {
                    // The page points at ROutput_<id>.png in the same folder, which the script is
                    // expected to write. The inline style limits how large the image is shown.
                    SaveOutputFile(outputFile, "ROutput_" + widgetId + ".png", errorOutput, "style =\"max-width:100%;max-height:800px;\"");
                    completion(outputFile, errorOutput);
                });
            }
        }

        /// <summary>
        /// Same flow as RunRScript, except that the first successful run goes through the module
        /// install step. The data parameter is not used here; the table reaches the script through
        /// the CSV written by SaveData.
        /// </summary>
        protected override void RunPythonScript(IDataLayerContext context, string widgetId, IDataTable data,  DoubleStringBlock completion)
        {
            string outputFile = GetPathInTempFolder(TempPath.Replace("\\", "/") + "/PythonOutput_" + widgetId + ".html");

            File.Delete(outputFile);
            string setupError = CheckPythonSetup();
            if (setupError != null)
            {
                SaveOutputFile(outputFile, null, setupError, null);
                completion(outputFile, setupError);
            }
            else
            {
                CheckPythonModulesAndExecuteScript(context, outputFile, widgetId, completion);
            }
        }

        /// <summary>
        /// Launches temp_&lt;id&gt;.py and, when the process exits, writes a page that shows either
        /// the parsed error text or PythonOutput_&lt;id&gt;.png.
        /// </summary>
        private void ExecutePythonScript(string path, string widgetId, DoubleStringBlock completion)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = pythonSetupStatus.ExecutablePath;
            startInfo.Arguments = QuoteArgument(GetPathInTempFolder(TempPath + "\\temp_" + widgetId + ".py"));

            RunProcessAsync(startInfo, errorOutput =>
            {
                SaveOutputFile(path, "PythonOutput_" + widgetId + ".png", errorOutput, null);
                completion(path, errorOutput);
            });
        }

        /// <summary>
        /// On the first run the module install script is written to a temp file and run under the
        /// unique task "Python"/"modules_setup" of the context's executor. Only after it reports no
        /// error is the widget script started and the flag set. A scheduling error and an install
        /// error both produce an error page and call completion, and the widget script does not
        /// run.
        /// </summary>
        private void CheckPythonModulesAndExecuteScript(IDataLayerContext context, string path, string widgetId, DoubleStringBlock completion)
        {
            if (PythonHasRequiredModules)
            {
                ExecutePythonScript(path, widgetId, completion);
            }
            else
            {
                string temporaryModulesFile = GetPathInTempFolder(TempPath.Replace("\\", "/") + "temp_modules_" + widgetId + ".py");
                using (StreamWriter outputFile = File.CreateText(temporaryModulesFile))
                {
                    outputFile.WriteLine(PythonModulesInstall);
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = pythonSetupStatus.ExecutablePath;
                startInfo.Arguments = QuoteArgument(temporaryModulesFile);

                context.TaskExecutor.ExecuteUniqueTask("Python", "modules_setup", new DataLayerScheduledAsyncBlock(taskCompletion =>
                {
                    RunProcessAsync(startInfo, errorOutput =>
                    {
                        // The task is marked finished before the result is handled, so the
                        // executor is released even if the widget script then takes long.
                        taskCompletion();
                        if (errorOutput != null)
                        {
                            SaveOutputFile(path, null, errorOutput, null);
                            completion(path, errorOutput);
                        }
                        else
                        {
                            PythonHasRequiredModules = true;
                            ExecutePythonScript(path, widgetId, completion);
                        }
                    });
                }), new DataLayerErrorBlock(e =>
                {
                    SaveOutputFile(path, null, e.ErrorMessage, null);
                    completion(path, e.ErrorMessage);
                }));
            }
        }

        /// <summary>
        /// Writes the script to temp_&lt;id&gt;.&lt;extension&gt; in the temp folder, replacing any
        /// previous copy, and then calls completion synchronously.
        /// </summary>
        protected override void SaveScript(string widgetId, string script, string extension, ExecutionBlock completion)
        {

            using (StreamWriter outputFile = File.CreateText(GetPathInTempFolder(TempPath.Replace("\\", "/") + "/temp_" + widgetId + "." + extension)))
            {
                outputFile.WriteLine(script);
            }
            completion();

        }

        /// <summary>
        /// Writes the table as comma-separated text with a header row of column names. Values and
        /// names have commas replaced by spaces because no quoting is used. A value such as "Smith,
        /// John" is written as "Smith  John".
        /// </summary>
        protected override void SaveData(string prefix, string widgetId, IDataTable data, ExecutionBlock completion)
        {
            int nColumns = data.ColumnCount;

            using (StreamWriter outputFile = File.CreateText(GetPathInTempFolder(TempPath.Replace("\\", "/") + "/" + prefix + "Input_" + widgetId + ".csv")))
            {
                for (int j = 0; j < nColumns; j++)
                {
                    if (j > 0)
                    {
                        outputFile.Write(",");
                    }
                    // Commas in column names become spaces, so the header stays aligned with the
                    // data.
                    outputFile.Write(data.GetColumn(j).Name.Replace("../", "").Replace(',', ' '));
                }
                outputFile.WriteLine();

                int nRows = data.RowCount;
                // The totals row is taken to be the last row, and it is dropped by reading one row
                // fewer.
                bool hasTotals = data.HasTotalsRow();
                // in case there's a totals row, ignore it
                if (hasTotals){
                    nRows = nRows - 1;
                }
                for (int i = 0; i < nRows; i++)
                {
                    for (int j = 0; j < nColumns; j++)
                    {
                        if (j > 0)
                        {
                            outputFile.Write(",");
                        }
                        if (data.GetColumn(j).Type == DashboardDataType.Number)
                        {
                            // Numbers use the invariant culture, so the decimal separator never
                            // splits a value across two CSV fields.
                            outputFile.Write(Convert.ToString(data.GetValue(i, j), System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // Line breaks are turned into spaces as well, so each data row stays
                            // on one line of the file.
                            outputFile.Write(data.GetFormattedValue(i, j).Replace('\n', ' ').Replace('\r', ' ').Replace(',', ' '));
                        }
                    }
                    outputFile.WriteLine();
                }
            }
            completion();
        }

        /// <summary>
        /// Completes with null on success or the collected error text. Standard error is drained
        /// while the process runs and parsed after exit.
        /// </summary>
        private static void RunProcessAsync(ProcessStartInfo startInfo, StringBlock completion)
        {
            // Standard error must be redirected, and shell execution turned off, before the stream
            // can be read below.
            startInfo.RedirectStandardError = true;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process process = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
            var errorText = new System.Threading.Tasks.TaskCompletionSource<string>();
            // Runs after the process exits. It waits for the asynchronous stderr read to finish
            // and then keeps only the lines that look like errors. A line starting with "Error:"
            // or "Error " is kept, and if it ends with ":" the following line is kept too. For
            // example "Error in f(x) :" followed by "  object 'y' not found" keeps both lines. The
            // first line whose trimmed text starts with "File ", as in a Python traceback, keeps
            // that line and everything after it.
            process.Exited += (sender, args) =>
            {
                StringReader errorReader = new StringReader(errorText.Task.Result);
                string errorOutput = "";
                bool lastWasError = false;
                string errorLine;
                while ((errorLine = errorReader.ReadLine()) != null)
                {
                    if (errorLine.Trim().StartsWith("Error:") || errorLine.Trim().StartsWith("Error ") || lastWasError)
                    {
                        errorOutput = errorOutput + errorLine + "\n";
                        if (errorLine.Trim().EndsWith(":"))
                        {
                            lastWasError = true; //message code next line
                        } else
                        {
                            lastWasError = false; 
                        }
                    }
                    else if (errorLine.Trim().StartsWith("File "))
                    { // long message mean we just capture everything since hex encoded emojis are hard to capture
                        errorOutput = errorLine + Environment.NewLine + errorReader.ReadToEnd();
                        break;
                    }
                }
                // Whitespace-only output counts as success, so completion then receives null.
                errorOutput = errorOutput.Trim();
                process.Dispose();
                completion(string.IsNullOrEmpty(errorOutput) ? null : errorOutput);
            };
            process.ErrorDataReceived += (sender, args) =>
            {
                Console.Out.WriteLine(args.Data);
            };
            process.OutputDataReceived += (sender, args) =>
            {
                Console.Out.WriteLine(args.Data);
            };
            try
            {
                process.Start();
                // stderr is read to the end on a background task. If the read faults or is
                // cancelled, the result is an empty string, which the Exited handler treats as no
                // errors.
                process.StandardError.ReadToEndAsync().ContinueWith(t => errorText.SetResult(t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? t.Result : ""));
            }
            catch (Exception e)
            {
                // A process that cannot start, for example because the executable is missing,
                // completes at once with this message, and the Exited handler never runs.
                completion("Error executing " + startInfo.FileName + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Cached result of one interpreter lookup. Exactly one of the two values is set: the path to
    /// launch or the reason none was found.
    /// </summary>
    class ScriptingLanguageSetupStatus
    {
        public string SetupError { get; private set; }
        public string ExecutablePath { get; private set; }

        public ScriptingLanguageSetupStatus(string path, string error)
        {
            this.SetupError = error;
            this.ExecutablePath = path;
        }
    }
}
