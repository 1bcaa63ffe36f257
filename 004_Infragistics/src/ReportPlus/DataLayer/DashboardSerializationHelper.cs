/*
 * Packs a dashboard as indented JSON inside a zip archive and reads it back into a raw JSON
 * dictionary. Writing goes from the dashboard through ToJson into one zip entry named by
 * EngineConstants.DashboardFileName, and reading finds that entry by name and parses its text. The
 * async variants run the synchronous work on the thread pool and pass its result or exception to
 * the returned task.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
namespace Infragistics.ReportPlus.DataLayer{public class DashboardSerializationHelper{public static Task<byte[]> SerializeCompressedJsonDashboardBytesAsync(Infragistics.ReportPlus.DashboardModel.DashboardModel dashboard){var tcs=new TaskCompletionSource<byte[]>();Task.Run(()=>{try{var result=SerializeCompressedJsonDashboardBytes(dashboard);tcs.SetResult(result);}catch(Exception e){tcs.SetException(e);}});return tcs.Task;}
/// <summary>
/// The archive is disposed before ToArray so that its closing zip records are written into the
/// memory stream; reading the bytes earlier would give an incomplete archive.
/// </summary>
public static byte[] SerializeCompressedJsonDashboardBytes(Infragistics.ReportPlus.DashboardModel.DashboardModel dashboard){using(var zippedStream=new MemoryStream()){using(var archive=new ZipArchive(zippedStream,ZipArchiveMode.Create)){var dashboardEntry=archive.CreateEntry(EngineConstants.DashboardFileName);using(Stream entryStream=dashboardEntry.Open()){SerializeDashboardJson(dashboard,entryStream);}}return zippedStream.ToArray();}}
/// <summary>
/// This changes the dashboard passed in: a missing SavedWith becomes "Windows", and a missing
/// CreatedWith copies SavedWith, before the JSON is produced.
/// </summary>
private static void SerializeDashboardJson(Infragistics.ReportPlus.DashboardModel.DashboardModel dashboard,Stream stream){if(dashboard.SavedWith==null){dashboard.SavedWith="Windows";}if(dashboard.CreatedWith==null){dashboard.CreatedWith=dashboard.SavedWith;}WriteJsonToStream(dashboard.ToJson(),stream);}
private static bool WriteJsonToStream(Dictionary<string,object>json,Stream stream){using(StreamWriter writer=new StreamWriter(stream)){string dashboardJsonText=JsonConvert.SerializeObject(json,Formatting.Indented);writer.Write(dashboardJsonText);}return true;}
public static Task<Dictionary<string,object>>DeserializeDashboardAsync(Stream stream){var tcs=new TaskCompletionSource<Dictionary<string,object>>();Task.Run(()=>{try{tcs.SetResult(DeserializeDashboard(stream));}catch(Exception e){tcs.SetException(e);}});return tcs.Task;}
/// <summary>
/// Matches on the entry's file name, takes the first hit, and throws if there is none. Disposing
/// the archive also disposes the caller's stream, since leaveOpen is not set.
/// </summary>
public static Dictionary<string,object>DeserializeDashboard(Stream stream){using(var archive=new ZipArchive(stream,ZipArchiveMode.Read)){ZipArchiveEntry dashboardFile=archive.Entries.FirstOrDefault((e)=>e.Name==EngineConstants.DashboardFileName);if(dashboardFile==null){throw new Exception("Dashboard file not found");}using(Stream fileStream=dashboardFile.Open()){return DeserializeDashboardFromJsonStream(fileStream);}}}
public static Dictionary<string,object>DeserializeDashboardFromJsonStream(Stream jsonStream){using(StreamReader reader=new StreamReader(jsonStream)){return CPJSONObject.CreateFromString(reader.ReadToEnd()).JSONObject;}}}}
