/*
 * Runs a user R or Python script against a widget's data table and reports the path of the output.
 * The run is skipped when the same widget already succeeded with identical data and script.
 * EvaluateScript checks a static cache shared by all instances and schedules one unique task per
 * widget. The private RunRScript and RunPythonScript overloads wrap the user script with input and
 * output code, then chain SaveScript, SaveData and the abstract run method, so each step starts
 * only after the one before it completes. Only a run that reports no error output is recorded in
 * the cache.
 */
using System;
using System.Collections.Generic;


using System.Threading;

namespace Infragistics.ReportPlus.DataLayer.Engine.Analytics
{
	public abstract class ScriptEvaluatorBase
	{

		/// <summary>
		/// Shared by every evaluator instance, this maps a widget id to the key of its last
		/// successful run; it is read and written only inside NativeDataLayerUtility.Lock.
		/// </summary>
		private static Dictionary<String, Object> cache = new Dictionary<String, Object>();

		protected abstract String TempPath { get; }

		protected abstract void RunRScript(String widgetId, DoubleStringBlock completion);
		protected abstract void RunPythonScript(IDataLayerContext context, String widgetId, IDataTable data, DoubleStringBlock completion);

		protected abstract void SaveScript(String widgetId, String script, String extension, ExecutionBlock completion);
		protected abstract void SaveData(String prefix, String widgetId, IDataTable data, ExecutionBlock completion);

		/// <summary>
		/// True only when the stored key equals a freshly built key for the same widget, data and
		/// script, so a change in the data or the script runs the script again.
		/// </summary>
		private static Boolean IsResultCached(String widgetId, IDataTable data, String script)
		{
			String dataKey = GetCachedData(widgetId, data, script);
			Object cachedValue = null;
			NativeDataLayerUtility.Lock(cache, delegate ()
			{
				if (cache.ContainsKey(widgetId))
					cachedValue = cache[widgetId];
			});
			return cachedValue != null && cachedValue is String && ((String)cachedValue) == dataKey;
		}

		private static void MarkResultAsCached(String widgetId, IDataTable data, String script)
		{
			String value = GetCachedData(widgetId, data, script);
			NativeDataLayerUtility.Lock(cache, delegate ()
			{
				cache[widgetId] = value;
			});
		}

		/// <summary>
		/// The key joins the widget id, the table serialized to JSON and the script text; the empty
		/// handler ignores serialization errors.
		/// </summary>
		private static String GetCachedData(String widgetId, IDataTable data, String script)
		{
			String json = NativeDataLayerUtility.SerializeToJson(data.ToJson(), delegate (ReportPlusError e) { });
			return widgetId + "_" + json + "_" + script;
		}

		public void EvaluateScript(IDataLayerContext context, String widgetId, IDataTable data, String language, String script, StringBlock completion)
		{
			// A null script ends at once with a null result.
			if (script == null)
			{
				completion(null);
				return;
			}
			// Python is chosen when the language is "python" in any letter case or the script
			// starts with "#python"; everything else runs as R.
			Boolean isPython = (language != null && language.ToLowerInvariant().Equals("python") || script.StartsWith("#python"));
			if (!IsResultCached(widgetId, data, script))
			{
				// The task is registered under the name ScriptEvaluation, keyed by the widget id;
				// if it fails, the handler passes null to the caller.
				context.TaskExecutor.ExecuteUniqueTask("ScriptEvaluation", widgetId, new DataLayerScheduledAsyncBlock((DataLayerBlock executeCompletion) =>
				{
					DoubleStringBlock scriptResult = delegate (String path, String errorOutput)
					{
						// Only a run with no error output is cached, but the completion still
						// receives the path when errors occurred.
						if (errorOutput == null)
						{
							MarkResultAsCached(widgetId, data, script);
						}
						// executeCompletion runs before the caller's completion, so the scheduled
						// task ends first.
						executeCompletion.Invoke();
						completion.Invoke("file:" + path);
					};
					if (isPython)
					{
						// These calls bind to the private overloads that take the script, not to
						// the abstract ones.
						this.RunPythonScript(context, widgetId, data, script, scriptResult);
					}
					else
					{
						this.RunRScript(context, widgetId, data, script, scriptResult);
					}
				}), delegate (ReportPlusError e)
				{
					completion.Invoke(null);
				});
				return;
			}
			{
				String prefixName = null;
				if (isPython)
				{
					prefixName = "Python";
				}
				else
				{
					prefixName = "R";
				}
				String prefix = prefixName;
				// On a cache hit the script is not run, and the output path is rebuilt from
				// TempPath and the widget id.
				completion.Invoke("file:" + this.TempPath + "/" + prefix + "Output_" + widgetId + ".html");
			}
		}

		/// <summary>
		/// Turns backslashes into forward slashes and ensures a trailing slash, because the path is
		/// written into R and Python string literals.
		/// </summary>
		private String GetUnixTempPath()
		{
			String tempPath = this.TempPath.Replace("\\", "/");
			if (!tempPath.EndsWith("/"))
			{
				tempPath += "/";
			}
			return tempPath;
		}

		/// <summary>
		/// Wraps the user script so it reads RInput_&lt;widgetId&gt;.csv into dataset and draws
		/// into ROutput_&lt;widgetId&gt;.png, closing the device at the end. The script is saved
		/// first, then the data, and only then is the abstract RunRScript called, so both files
		/// exist before the interpreter starts.
		/// </summary>
		private void RunRScript(IDataLayerContext context, String widgetId, IDataTable data, String script, DoubleStringBlock completion)
		{
			String tempPath = this.GetUnixTempPath();
			String scriptCode = "";
			scriptCode += "dataset <- read.csv(file=\"" + tempPath + "RInput_" + widgetId + ".csv\", header=TRUE, sep=\",\")\n";
			scriptCode += "png(\"" + tempPath + "ROutput_" + widgetId + ".png\")\n";
			scriptCode += script;
			scriptCode += "\n";
			scriptCode += "dev.off()";
			this.SaveScript(widgetId, scriptCode, "r", delegate ()
			{
				this.SaveData("R", widgetId, data, delegate ()
				{
					this.RunRScript(widgetId, completion);
				});
			});
		}

		/// <summary>
		/// Uses the same chain as the R overload. The wrapper loads
		/// PythonInput_&lt;widgetId&gt;.csv into data with pandas, defines img_path and html_path
		/// for the script, and after the script saves the current matplotlib figure to img_path.
		/// </summary>
		private void RunPythonScript(IDataLayerContext context, String widgetId, IDataTable data, String script, DoubleStringBlock completion)
		{
			String tempPath = this.GetUnixTempPath();
			String scriptCode = "";
			scriptCode += "import matplotlib\n";
			scriptCode += "import matplotlib.pyplot as plt\n";
			scriptCode += "import numpy as np\n";
			scriptCode += "img_path = \"" + tempPath + "/PythonOutput_" + widgetId + ".png\"\n";
			scriptCode += "html_path = \"" + tempPath + "/PythonOutput_" + widgetId + ".html\"\n";
			scriptCode += "import pandas as pd\n";
			scriptCode += "data = pd.read_csv(\"" + tempPath + "/PythonInput_" + widgetId + ".csv\")\n";
			scriptCode += script;
			scriptCode += "\n";
			scriptCode += "plt.savefig(img_path)\n";
			this.SaveScript(widgetId, scriptCode, "py", delegate ()
			{
				this.SaveData("Python", widgetId, data, delegate ()
				{
					this.RunPythonScript(context, widgetId, data, completion);
				});
			});
		}

		protected ScriptEvaluatorBase()
			: base()
		{

		}
	}
}
