/*
 * Tests for the JSON reader, the change-tracking store, two undo/redo implementations, timers,
 * message and number formatting, ISO 8601 parsing, URI encoding, numeric sorting, URL checks and
 * zip reading. Timer tests block on a ManualResetEventSlim with a five-second cap, because their
 * callbacks are awaited rather than run inline. The context test registers a name with the static
 * CPContextManager, so that registration is shared with every other test in the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Infragistics;
using Xunit;

namespace Infragistics.Tests
{
    /// <summary>
    /// Rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private static TempActivityTrackingBackingStore Store(string json)
        {
            // Builds a store from JSON text, passing null as the first argument, so each test
            // starts from a known baseline document.
            return new TempActivityTrackingBackingStore(null, CPJSONObject.CreateFromString(json));
        }

        [Fact]
        public void JsonTopLevelArrayAndMalformedText()
        {
            // A top-level array is expected back wrapped under the "results" key, with nested
            // objects as Dictionary values.
            Dictionary<string, object> wrapped = NativeJSONUtility.Deserialize("[1, {\"a\":2}]");
            CPList results = (CPList)wrapped["results"];
            Assert.Equal(2, results.Count);
            Assert.IsType<Dictionary<string, object>>(results[1]);

            // Truncated or unquoted text must give null rather than throw.
            Assert.Null(NativeJSONUtility.Deserialize("{\"a\":"));
            Assert.Null(NativeJSONUtility.Deserialize("[1,"));
            Assert.Null(CPJSONObject.CreateFromString("{bad"));
            Assert.Null(CPJSONObject.CreateFromString("hello"));
        }

        [Fact]
        public void ValueSetBackToBaselineIsNoChange()
        {
            var store = Store("{\"id\":\"s1\",\"name\":\"old\"}");
            // Setting "new" then "old" returns the value to the baseline, so the store should
            // report no change and resolve no change document.
            store.SetStringProperty("name", "new", null);
            store.SetStringProperty("name", "old", null);

            Assert.False(store.IsDirty);
            Assert.Null(store.ResolveDocumentWithChanges());
        }

        [Fact]
        public void RemovedPropertyIsAppliedAsDeletion()
        {
            var store = Store("{\"id\":\"s1\",\"name\":\"old\",\"keep\":\"k\"}");
            store.RemoveProperty("name", null);
            ActivityTrackingBackingStore changes = store.ResolveDocumentWithChanges();

            // The deletion is replayed onto a fresh copy of the original, which proves the change
            // document carries the removal and leaves other keys alone.
            ActivityTrackingBackingStore other = store.OriginalPropertyStore.CloneObject(false);
            other.UpdatePartial(changes, true);

            Assert.False(other.ContainsKey("name"));
            Assert.Equal("k", other.ResolveStringForKey("keep"));
        }

        [Fact]
        public void UndoRedoManagerPushAfterUndoDropsRedoBranch()
        {
            var manager = new CPUndoRedoManager();
            manager.Push("a");
            manager.Push("b");
            manager.Push("c");
            // After pushing a, b and c and undoing twice, the current state is a; pushing d must
            // discard b and c, leaving a then d.
            manager.Undo();
            manager.Undo();
            manager.Push("d");

            Assert.False(manager.CanRedo());
            Assert.Equal(new object[] { "a", "d" }, manager.GetCurrentReplayStack());
            // Undo succeeds twice from d, going to a and then to no state at all, so GetCurrent is
            // null and a third undo fails.
            Assert.True(manager.Undo());
            Assert.True(manager.Undo());
            Assert.False(manager.Undo());
            Assert.Null(manager.GetCurrent());
        }

        [Fact]
        public void UnchangedDocumentPushesNothing()
        {
            var manager = new CPUndoRedoManager();
            ActivityTrackingBackingStore doc = manager.SetupWithDoc(Store("{\"id\":\"d\",\"title\":\"v1\"}"));
            doc.SetStringProperty("title", "v2", null);
            Assert.True(manager.PushChangesFromDocument(doc));
            // The second push sees no difference since the first, so nothing is recorded.
            Assert.False(manager.PushChangesFromDocument(doc));
        }

        [Fact]
        public void TransactionRollbackAndClosedTransaction()
        {
            var undoRedo = new UndoRedo();
            var log = new List<string>();
            IUndoRedoTransaction tr = undoRedo.BeginTransaction("edit");
            undoRedo.AddUndoRedo(() => log.Add("undo1"), null);
            undoRedo.AddUndoRedo(() => log.Add("undo2"), null);
            tr.Rollback();

            // Rollback runs the recorded undo actions newest first and leaves nothing to undo and
            // no open transaction.
            Assert.Equal(new[] { "undo2", "undo1" }, log);
            Assert.False(undoRedo.CanUndo);
            Assert.Null(undoRedo.CurrentTransaction);
            // A rolled-back transaction is closed, so committing it must throw.
            Assert.Throws<UndoRedoException>(() => tr.Commit());

            IUndoRedoTransaction empty = undoRedo.BeginTransaction("empty");
            // Committing a transaction that recorded nothing adds no undo step.
            empty.Commit();
            Assert.False(undoRedo.CanUndo);
        }

        [Fact]
        public void NewItemAfterUndoDropsRedo()
        {
            var undoRedo = new UndoRedo();
            undoRedo.AddUndoRedo(null, null);
            undoRedo.Undo();
            Assert.True(undoRedo.CanRedo);
            // Recording a new item after an undo clears the redo history.
            undoRedo.AddUndoRedo(null, null);
            Assert.False(undoRedo.CanRedo);
        }

        [Fact]
        public void FrameTimerReportsEachFrameThenCompletes()
        {
            var frames = new List<int>();
            var done = new ManualResetEventSlim();
            var timer = new CPTimer();
            timer.StartUsingFrames(3, false, frame => frames.Add(frame), () => done.Set());

            Assert.True(done.Wait(5000));
            // Three frames are expected as indexes 0, 1 and 2 before the completion callback
            // fires.
            Assert.Equal(new[] { 0, 1, 2 }, frames);
        }

        [Fact]
        public void AnimationTimerEndsAtOneAndCompletes()
        {
            var percents = new List<double>();
            var done = new ManualResetEventSlim();
            var timer = new CPTimer();
            timer.StartAnimationTimer(0.05, p => percents.Add(p), () => done.Set());

            Assert.True(done.Wait(5000));
            // The last reported percentage must be exactly 1, and the timer is inactive once it
            // completes.
            Assert.Equal(1, percents[percents.Count - 1]);
            Assert.False(timer.IsActive);
        }

        [Fact]
        public void RemovedContextStopsItsTimers()
        {
            CPContextManager.AddRegistrar(new CoreContextRegistrar());
            CPContextManager.RegisterContext("timers-ctx");
            var timer = new CPTimer("timers-ctx");
            timer.StartRepeatingTimer(10, () => { });
            Assert.True(timer.IsActive);

            // Unregistering the context must stop timers created for it.
            CPContextManager.UnregisterContext("timers-ctx");
            Assert.False(timer.IsActive);
        }

        [Fact]
        public void RepeatingTimerFiresUntilStopped()
        {
            int count = 0;
            var third = new ManualResetEventSlim();
            var timer = new CPTimer();
            // Interlocked keeps the count correct when ticks run on a thread other than the test
            // thread.
            timer.StartRepeatingTimer(0.01, () => { if (Interlocked.Increment(ref count) == 3) third.Set(); });

            Assert.True(third.Wait(5000));
            timer.Stop();
            // The first sleep lets a tick already under way finish; the second confirms no tick
            // follows once the count is read.
            Thread.Sleep(50);
            int stopped = count;
            Thread.Sleep(100);
            Assert.Equal(stopped, count);
            Assert.False(timer.IsActive);
        }

        [Fact]
        public void PlaceholderEscapes()
        {
            // A backslash before a placeholder prints the braces literally, while a doubled
            // backslash prints one backslash and still substitutes.
            Assert.Equal("literal {} then A", MessageFormatter.Format("literal \\{} then {}", new object[] { "A" }));
            Assert.Equal("path C:\\A", MessageFormatter.Format("path C:\\\\{}", new object[] { "A" }));
            // A null argument prints as "null", and a placeholder with no argument left stays as
            // "{}".
            Assert.Equal("A and null and {}", MessageFormatter.Format("{} and {} and {}", new object[] { "A", null }));
        }

        [Fact]
        public void ListArgumentIsJoined()
        {
            Assert.Equal("ids: a, b", MessageFormatter.Format("ids: {}", new object[] { ArrayUtility.ToList(new[] { "a", "b" }) }));
        }

        [Fact]
        public void NumberFormattingBranches()
        {
            // The invariant culture fixes '.' as the decimal separator, so the expected strings do
            // not depend on the machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // -2,500,000 with one decimal scales to 2.5M, and Parens wraps it with the currency
            // symbol kept outside.
            Assert.Equal("$(2.5M)", CPMKFormattingUtils.FormatValue(-2500000, CPMKFormattingType.Auto, FormatSettingsNegativeNumberMode.Parens,
                FormatSettingsPositiveNumberMode.NoSign, FormatSettingsNumberType.Currency, 1, true, "$", null));
            // 999 is expected to stay unscaled, taking the Plus sign.
            Assert.Equal("+999", CPMKFormattingUtils.FormatValue(999, CPMKFormattingType.Auto, FormatSettingsNegativeNumberMode.Minus,
                FormatSettingsPositiveNumberMode.Plus, FormatSettingsNumberType.Number, 0, false, null, null));
            Assert.Equal("-2.5K", CPMKFormattingUtils.FormatValue(-2500, CPMKFormattingType.Auto, FormatSettingsNegativeNumberMode.Minus,
                FormatSettingsPositiveNumberMode.NoSign, FormatSettingsNumberType.Number, 1, false, null, null));
        }

        [Fact]
        public void DecelerationTimeIsTheRootOfTheCubic()
        {
            // 2t^3 - 4t^2 + 2t - 4 = 2(t - 2)(t^2 + 1)
            Assert.Equal(2d, CPMathUtility.CalculateDecelerationTime(2, -4, 2, -4), 9);
        }

        [Theory]
        [InlineData("2024-03-05", "ISO8601Date")]
        [InlineData("2024-03-05 10:30", "ISO8601DateTime")]
        [InlineData("10:30:15Z", "ISO8601Time")]
        [InlineData("2024-02-30", null)]
        [InlineData("05/03/2024", null)]
        public void Iso8601Kinds(string text, string expected)
        {
            // "2024-03-05 10:30" matches the date pattern with a time group, giving the date-time
            // kind; "2024-02-30" matches but names no real date, so null comes back; "05/03/2024"
            // matches neither pattern.
            Assert.Equal(expected, ISO8601DateParser.TryParse(text, ISO8601ParseReturnType.FORMAT));
        }

        [Fact]
        public void UriComponentsAreEncodedPerPart()
        {
            // Reserved characters and the space are escaped and é becomes its UTF-8 bytes C3 A9,
            // while '/' and '?' stay as they are.
            Assert.Equal("a%3Db%26c%20d/%C3%A9?", NativeStringUtility.EncodeURIQueryParam("a=b&c d/é?"));
            Assert.Equal("a/b%20c", NativeStringUtility.EncodeURIPath("a/b c"));
            // A single path segment must escape '/', unlike a whole path.
            Assert.Equal("a%2Fb", NativeStringUtility.EncodeURIPathSegment("a/b"));
        }

        [Fact]
        public void WholeNumberIsReadAsDoubleByKeyPath()
        {
            CPJSONObject json = CPJSONObject.CreateFromString("{\"a\":{\"n\":2}}");
            // An integer stored in JSON must still read as a double through a key path.
            Assert.Equal(2.0, json.ResolveDoubleForKeyPath(ArrayUtility.ToList(new[] { "a", "n" })));
        }

        [Fact]
        public void ZeroSortsBeforeNegativeNumbers()
        {
            var converter = new CPObjectSortConverter(null, o => (int)o, o => (int)o);
            var doubles = new CPList(new object[] { 3, 0, -5, 0, -2, 7 });
            // Copying gives each sort call its own list with the same unsorted order.
            var longs = new CPList(doubles);
            // Both sorts are expected to place the zeros ahead of the negative numbers and to
            // agree on the order.
            Assert.Equal(new object[] { 0, 0, -5, -2, 3, 7 }, NativeSortUtility.SortListNumericDouble(converter, doubles, true));
            Assert.Equal(new object[] { 0, 0, -5, -2, 3, 7 }, NativeSortUtility.SortListNumericLong(converter, longs, true));
        }

        [Fact]
        public void FileAddressIsNotAValidUrl()
        {
            Assert.True(NativeStringUtility.IsValidUrl("http://127.0.0.1:8000/sales.json"));
            // Only the file address is expected to fail validation.
            Assert.False(NativeStringUtility.IsValidUrl("file:///tmp/sales.json"));
        }

        [Fact]
        public void MissingZipEntryReportsError()
        {
            var zip = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable after the empty archive is written;
            // Position is then reset so reading starts at the beginning.
            new ZipArchive(zip, ZipArchiveMode.Create, true).Dispose();
            zip.Position = 0;
            CPError error = null;

            // A missing entry gives null and reports through the error callback.
            Assert.Null(new ZipStreamReader(zip).GetStreamForEntry("none.txt", e => error = e));
            Assert.NotNull(error);
        }
    }
}
