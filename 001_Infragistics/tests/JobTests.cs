/*
 * Tests the core utilities one job at a time: JSON reading and writing, change tracking, the
 * undo-redo manager and transactions, a one-shot timer, an easing animation, the logger, ISO 8601
 * dates, K and M number formats and zip reading. Each test builds its own objects and checks
 * results only through public members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Infragistics;
using Xunit;

// The logging test swaps Console.Out and the process-wide logger factory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infragistics.Tests
{
    /// <summary>
    /// One test per job of the core utilities.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void JsonObjectIsParsedChangedAndWritten()
        {
            // The input holds a string, a number, a mixed array and a nested object, so each
            // accessor is checked once.
            CPJSONObject json = CPJSONObject.CreateFromString("{\"name\":\"a\",\"n\":2,\"list\":[1,\"x\"],\"child\":{\"k\":true}}");
            Assert.Equal("a", json.ResolveStringForKey("name"));
            Assert.Equal(2, json.ResolveIntegerForKey("n"));
            Assert.Equal(2, json.ResolveListForKey("list").Count);
            Assert.True(json.ResolveJSONForKey("child").ResolveBoolForKey("k"));

            json.SetValueForKey("name", "b");
            // Setting null must remove the key, which the ContainsKey check confirms after the
            // object is written out as text.
            json.SetValueForKey("n", null);
            // Reading the text back with a separate deserializer checks what was written, not only
            // the object in memory.
            Dictionary<string, object> written = NativeJSONUtility.Deserialize(json.ConvertToString());

            Assert.Equal("b", written["name"]);
            Assert.False(written.ContainsKey("n"));
            Assert.True((bool)((Dictionary<string, object>)written["child"])["k"]);
        }

        [Fact]
        public void ChangeTrackingStoreRecordsAppliesAndReverts()
        {
            var store = new TempActivityTrackingBackingStore(null, CPJSONObject.CreateFromString("{\"id\":\"s1\",\"name\":\"old\"}"));
            store.SetStringProperty("name", "new", null);

            Assert.True(store.IsDirty);
            ActivityTrackingBackingStore changes = store.ResolveDocumentWithChanges();
            Assert.Equal("new", changes.ResolveStringForKey("name"));

            // A clone of the original property store holds the value from before the change;
            // applying the changes to it must bring "new" back.
            ActivityTrackingBackingStore reverted = store.OriginalPropertyStore.CloneObject(false);
            Assert.Equal("old", reverted.ResolveStringForKey("name"));

            reverted.UpdatePartial(changes, true);
            Assert.Equal("new", reverted.ResolveStringForKey("name"));
        }

        [Fact]
        public void UndoRedoManagerUndoesAndRedoesAChange()
        {
            var manager = new CPUndoRedoManager();
            ActivityTrackingBackingStore doc = manager.SetupWithDoc(
                new TempActivityTrackingBackingStore(null, CPJSONObject.CreateFromString("{\"id\":\"d\",\"title\":\"v1\"}")));
            doc.SetStringProperty("title", "v2", null);
            Assert.True(manager.PushChangesFromDocument(doc));

            Assert.True(manager.Undo());
            // The test reads each result from the document that ApplyChangesToDocument returns.
            doc = manager.ApplyChangesToDocument(doc);
            Assert.Equal("v1", doc.ResolveStringForKey("title"));

            Assert.True(manager.Redo());
            doc = manager.ApplyChangesToDocument(doc);
            Assert.Equal("v2", doc.ResolveStringForKey("title"));
        }

        [Fact]
        public void TransactionUndoesAndRedoesAsOneItem()
        {
            var undoRedo = new UndoRedo();
            var log = new List<string>();
            IUndoRedoTransaction tr = undoRedo.BeginTransaction("edit");
            // Both pairs are added while the transaction is open, so after Commit the undo stack
            // holds a single item.
            undoRedo.AddUndoRedo(() => log.Add("undo1"), () => log.Add("redo1"));
            undoRedo.AddUndoRedo(() => log.Add("undo2"), () => log.Add("redo2"));
            tr.Commit();

            Assert.Single(undoRedo.UndoStack);
            undoRedo.Undo();
            undoRedo.Redo();

            // The undo blocks run newest first and the redo blocks oldest first; after Redo the
            // item is back on the undo stack and the redo stack is empty.
            Assert.Equal(new[] { "undo2", "undo1", "redo1", "redo2" }, log);
            Assert.True(undoRedo.CanUndo);
            Assert.False(undoRedo.CanRedo);
        }

        [Fact]
        public void TimerFiresOnce()
        {
            var fired = new ManualResetEventSlim();
            var timer = new CPTimer();
            timer.StartAndFireOnce(0.02, () => fired.Set());

            // The five-second wait bounds the test if the callback never runs.
            Assert.True(fired.Wait(5000));
            // The pause gives the timer time to stop after its one firing before IsActive is read.
            Thread.Sleep(100);
            Assert.False(timer.IsActive);
        }

        private class EasingDelegate : AnimationHelperDelegate
        {
            public readonly List<double> Ticks = new List<double>();
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
            /// <summary>
            /// Each tick's percent is recorded so the test can check the order of the values and
            /// the last one.
            /// </summary>
            public double AnimationDuration() => 100;
            public void AnimationTick(double percent) => Ticks.Add(percent);
            public void AnimationFinished() => Finished.Set();
        }

        [Fact]
        public void EasingRunsToTheEnd()
        {
            var d = new EasingDelegate();
            var helper = new AnimationHelper(null, d);
            helper.Start();

            Assert.True(d.Finished.Wait(5000));
            Assert.Equal(1, helper.Percent);
            Assert.Equal(1, d.Ticks[d.Ticks.Count - 1]);
            Assert.False(helper.IsCurrentlyAnimating);
            for (int i = 1; i < d.Ticks.Count; i++)
            {
                // Percents must rise strictly, so a repeated or backward frame fails the test.
                Assert.True(d.Ticks[i] > d.Ticks[i - 1]);
            }
        }

        [Fact]
        public void LoggerFillsPlaceholders()
        {
            TextWriter previous = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                LoggerFactory.Instance.Initialize(new ConsoleLoggerFactory());
                // Each {} takes the next argument in order, 3 and then "files".
                LoggerFactory.Instance.GetLogger("test").Warn("copied {} of {}", 3, "files");
            }
            finally
            {
                Console.SetOut(previous);
                // The no-op factory is put in place whether or not the logging above threw.
                LoggerFactory.Instance.Initialize(new NOPLoggerFactory());
            }

            // TrimEnd drops the line break that Console adds.
            Assert.Equal("[WARN ] test: copied 3 of files", output.ToString().TrimEnd());
        }

        [Fact]
        public void DatesAreWrittenAndReadAsIso8601()
        {
            Assert.Equal("2024-03-05T10:30:15", DateUtility.ConvertDateToISO8601(new DateTime(2024, 3, 5, 10, 30, 15)));

            object parsed = ISO8601DateParser.TryParse("2024-03-05T10:30:15.250+02:00");
            // +02:00 is 7200 seconds east of UTC, so 10:30:15.250 becomes 08:30:15.250 UTC, the
            // fraction .250 giving 250 milliseconds.
            Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 15, 250, DateTimeKind.Utc), parsed);
            Assert.Equal(DateTimeKind.Utc, ((DateTime)parsed).Kind);
        }

        [Fact]
        public void NumbersAreFormattedWithKAndM()
        {
            // A fixed culture makes the decimal separator a dot on any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Auto must pick M for 2,500,000, and one decimal gives 2.5M; with K forced, 1,200
            // gives 1.2K.
            Assert.Equal("2.5M", CPMKFormattingUtils.FormatValue(2500000, CPMKFormattingType.Auto, FormatSettingsNegativeNumberMode.Minus,
                FormatSettingsPositiveNumberMode.NoSign, FormatSettingsNumberType.Number, 1, true, null, null));
            Assert.Equal("1.2K", CPMKFormattingUtils.FormatValue(1200, CPMKFormattingType.K, FormatSettingsNegativeNumberMode.Minus,
                FormatSettingsPositiveNumberMode.NoSign, FormatSettingsNumberType.Number, 1, true, null, null));
        }

        [Fact]
        public void ZipEntryIsRead()
        {
            var zip = new MemoryStream();
            // leaveOpen is true, so disposing the archive writes its directory and keeps the
            // memory stream usable; the entry writer is disposed first.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry("dir/a.txt").Open()))
            {
                writer.Write("hello");
            }
            // Rewinding lets the reader start at the archive's first byte.
            zip.Position = 0;

            var reader = new ZipStreamReader(zip);
            // The entry is found by the full name it was created with, folder included.
            Assert.True(reader.ExistsEntry("dir/a.txt"));
            using (var entry = new StreamReader(reader.GetStreamForEntry("dir/a.txt", null)))
            {
                Assert.Equal("hello", entry.ReadToEnd());
            }
        }
    }
}
