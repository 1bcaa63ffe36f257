using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Provides methods that allow the use of familiar async-await semantics for code that executes at multiple points in time.
	/// Methods in this class are wrappers for common control flow features (if, for, foreach, try, while, etc).
	/// </summary>
	internal static class Async
	{
		/// <summary>
		/// Replacement for <c>for</c> statement that supports for loops with asynchronous bodies.
		/// </summary>
		/// <param name="initialValue">The initial value of the loop control variable.</param>
		/// <param name="exclusiveMax">The first value that will not result in execution of the loop.</param>
		/// <param name="increment">The value to add to the control variable after each iteration.</param>
		/// <param name="statement">A function that accepts the current value of the control variable and starts an asynchronous operation to be performed in that iteration and returns a <see cref="WorkItem"/> representing the asynchronous operation.</param>
		/// <returns>A work item representing the asynchronous execution of the for loop.</returns>
		public static WorkItem For(int initialValue, int exclusiveMax, int increment, Func<int, WorkItem> statement)
		{
			// Each iteration's work must finish before the control variable advances. For(0, 6, 2,
			// s) runs s(0), s(2) and s(4). When initialValue is below exclusiveMax, a non-positive
			// increment never ends the loop.
			return new ForHelper(initialValue, exclusiveMax, increment, statement).Execute();
		}

		/// <summary>
		/// Replacement for <c>for</c> statement that supports for loops with synchronous bodies that may take a long time to run.
		/// </summary>
		/// <param name="initialValue">The initial value of the loop control variable.</param>
		/// <param name="exclusiveMax">The first value that will not result in execution of the loop.</param>
		/// <param name="increment">The value to add to the control variable after each iteration.</param>
		/// <param name="statement">
		/// A function that accepts the current value of the control variable and performs the operation in that iteration
		/// Return <see langword="true"/> to continue with the loop, or <see langword="false"/> to suspend execution and schedule another work item that continues the loop.
		/// </param>
		/// <returns>A work item representing the asynchronous execution of the for loop.</returns>
		public static WorkItem ForSlice(int initialValue, int exclusiveMax, int increment, Func<int, bool> statement)
		{
			// A false return from the statement yields after that iteration, and the loop resumes
			// at the next value rather than repeating the same one.
			return new ForSliceHelper(initialValue, exclusiveMax, increment, statement).Execute();
		}

		/// <summary>
		/// Replacement for <c>foreach</c> statement that supports enumerable objects whose body contains asynchronous calls.
		/// </summary>
		/// <typeparam name="T">The type of the elements in <paramref name="collection"/>.</typeparam>
		/// <param name="collection">The enumerable object whose elements to iterate over.</param>
		/// <param name="itemAction">A function that accepts an element of the collection and starts an asynchronous operation to be performed on that element and returns a <see cref="WorkItem"/> representing the asynchronous operation.</param>
		/// <returns>A work item representing the asynchronous execution of the foreach loop.</returns>
		public static WorkItem ForEach<T>(IEnumerable<T> collection, Func<T, WorkItem> itemAction)
		{
			// The enumerator is obtained now, so a throwing GetEnumerator fails this call itself
			// rather than the returned work item.
			return new ForEachHelper<T>(collection.GetEnumerator(), itemAction).Execute();
		}

		/// <summary>
		/// Replacement for <c>foreach</c> statement that supports enumerable objects whose body contains synchronous calls that may take a long time to run.
		/// </summary>
		/// <typeparam name="T">The type of the elements in <paramref name="collection"/>.</typeparam>
		/// <param name="collection">The enumerable object whose elements to iterate over.</param>
		/// <param name="itemAction">
		/// A function that accepts an element of the collection and performs an operation on that element.
		/// Return <see langword="true"/> to continue with the loop, or <see langword="false"/> to suspend execution and schedule another work item that continues the loop.
		/// </param>
		/// <returns>A work item representing the asynchronous execution of the foreach loop.</returns>
		public static WorkItem ForEachSlice<T>(IEnumerable<T> collection, Func<T, bool> itemAction)
		{
			return new ForEachSliceHelper<T>(collection.GetEnumerator(), itemAction).Execute();
		}

		/// <summary>
		/// Replacement for <c>if</c> statement that supports a conditional call to an asynchronous method.
		/// </summary>
		/// <param name="condition">Controls whether the <paramref name="statement"/> is executed.</param>
		/// <param name="statement">A function whose execution is conditional. Starts an asynchronous operation to be performed (if <paramref name="condition" /> is <see langword="true" />) and returns a <see cref="WorkItem"/> representing the asynchronous operation.</param>
		/// <param name="elseStatement">A function that could be executed if the <paramref name="condition" /> is <see langword="false" />. Starts an asynchronous operation to be performed (if <paramref name="condition" /> is <see langword="false" />) and returns a <see cref="WorkItem"/> representing the asynchronous operation.</param>
		/// <returns>A work item representing the conditional asynchronous execution of the if/then(/else) statement.</returns>
		public static WorkItem If(bool condition, Func<WorkItem> statement, Func<WorkItem> elseStatement = null)
		{
			if (condition)
				return statement();
			if (elseStatement != null)
				return elseStatement();
			// Null means there is nothing to wait for, because a null inner work item is treated
			// as already complete.
			return null;
		}

		/// <summary>
		/// Replacement for <c>try/finally</c> statement that supports a <c>try</c> block with asynchronous calls.
		/// </summary>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem"/> representing the result of that operation.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem Try(Func<WorkItem> @try, Action @finally)
		{
			// If @try throws before returning a work item, there is no chain to attach the finally
			// to. In that case it runs here and the same exception is rethrown.
			try
			{
				// The finally item runs even when the try work faulted, and it passes that fault
				// on after running.
				return @try().Finally(@finally);
			}
			catch
			{
				@finally();
				throw;
			}
		}

		/// <summary>
		/// Replacement for <c>try/finally</c> statement that supports a <c>try</c> block that returns a result with asynchronous calls.
		/// </summary>
		/// <typeparam name="TResult">A type representing the result of the <paramref name="try"/> function.</typeparam>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem{TResult}"/> representing the result of that operation.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem<TResult> Try<TResult>(Func<WorkItem<TResult>> @try, Action @finally)
		{
			try
			{
				// The finally item is untyped and drops the result, so the result is captured here
				// and exposed again by the last Then.
				TResult result = default(TResult);
				return @try()
					.Then(t => { result = t.GetResult(); }, WorkItemContinuationType.Default).Finally(@finally)
					.Then(() => result);
			}
			catch
			{
				@finally();
				throw;
			}
		}

		/// <summary>
		/// Replacement for <c>try/catch/finally</c> statement that supports a <c>try</c> block with asynchronous calls.
		/// </summary>
		/// <typeparam name="TException">The type of exception to catch.</typeparam>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem"/> representing the result of that operation.</param>
		/// <param name="catch">An action to be performed if an exception of type <typeparamref name="TException"/> is thrown.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem Try<TException>(Func<WorkItem> @try, Action<TException> @catch, Action @finally = null)
			where TException : Exception
		{
			try
			{
				return @try()
					.Catch(@catch)
					.Finally(@finally);
			}
			catch (Exception e)
			{
				// The nested try runs @finally after the catch handler, after a handler that
				// throws, and before an unmatched exception leaves, matching C# order.
				try
				{
					// This handles an exception thrown by @try itself before any work item exists.
					// A handled exception ends the statement with null, meaning nothing is left to
					// wait for.
					if (e is TException)
					{
						@catch((TException) e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						var f = @finally;
						@finally = null;
						f();
					}
				}
			}
		}

		/// <summary>
		/// Replacement for <c>try/catch/finally</c> statement that supports a <c>try</c> block that returns a result with asynchronous calls.
		/// </summary>
		/// <typeparam name="TException">The type of exception to catch.</typeparam>
		/// <typeparam name="TResult">A type representing the result of the <paramref name="try"/> function.</typeparam>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem{T}"/> representing the result of that operation.</param>
		/// <param name="catch">An action to be performed if an exception of type <typeparamref name="TException"/> is thrown.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem<TResult> Try<TException, TResult>(Func<WorkItem<TResult>> @try, Action<TException> @catch, Action @finally = null)
			where TException : Exception
		{
			try
			{
				// The statement yields default(TResult) unless the capture step ran, for instance
				// when @catch handled a fault of the try work.
				TResult result = default(TResult);
				return @try()
					.Then(t => { result = t.GetResult(); }, WorkItemContinuationType.Default)
					.Catch(@catch).Finally(@finally)
					.Then(() => result);
			}
			catch (Exception e)
			{
				try
				{
					if (e is TException)
					{
						@catch((TException) e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						var f = @finally;
						@finally = null;
						f();
					}
				}
			}
		}

		/// <summary>
		/// Replacement for <c>try/catch/catch/finally</c> statement that supports a <c>try</c> block with asynchronous calls.
		/// </summary>
		/// <typeparam name="TException1">The type of exception to catch.</typeparam>
		/// <typeparam name="TException2">The type of exception to catch.</typeparam>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem"/> representing the result of that operation.</param>
		/// <param name="catch1">An action to be performed if an exception of type <typeparamref name="TException1"/> is thrown.</param>
		/// <param name="catch2">An action to be performed if an exception of type <typeparamref name="TException2"/> is thrown.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem Try<TException1, TException2>(Func<WorkItem> @try,
			Action<TException1> catch1, Action<TException2> catch2, Action @finally = null)
			where TException1 : Exception
			where TException2 : Exception
		{
			try
			{
				// Catch items are chained in declaration order, like C# catch clauses.
				// isSubsequentCatch lets the item that handles the fault mark the later clauses
				// complete without running their handlers.
				return @try()
					.Catch(catch1)
					.Catch(catch2, isSubsequentCatch: true)
					.Finally(@finally);
			}
			catch (Exception e)
			{
				try
				{
					// TException1 is tested first, so an exception matching both types reaches
					// catch1 only.
					if (e is TException1)
					{
						catch1((TException1) e);
						return null;
					}
					if (e is TException2)
					{
						catch2((TException2) e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						var f = @finally;
						@finally = null;
						f();
					}
				}
			}
		}

		/// <summary>
		/// Replacement for <c>try/catch/catch/catch/finally</c> statement that supports a <c>try</c> block with asynchronous calls.
		/// </summary>
		/// <typeparam name="TException1">The type of exception to catch.</typeparam>
		/// <typeparam name="TException2">The type of exception to catch.</typeparam>
		/// <typeparam name="TException3">The type of exception to catch.</typeparam>
		/// <param name="try">A function that starts an asynchronous operation to be performed and returns a <see cref="WorkItem"/> representing the result of that operation.</param>
		/// <param name="catch1">An action to be performed if an exception of type <typeparamref name="TException1"/> is thrown.</param>
		/// <param name="catch2">An action to be performed if an exception of type <typeparamref name="TException2"/> is thrown.</param>
		/// <param name="catch3">An action to be performed if an exception of type <typeparamref name="TException3"/> is thrown.</param>
		/// <param name="finally">An action to be performed after the work has finished.</param>
		/// <returns>A work item representing the asynchronous execution of the try/finally statement.</returns>
		public static WorkItem Try<TException1, TException2, TException3>(Func<WorkItem> @try,
			Action<TException1> catch1, Action<TException2> catch2, Action<TException3> catch3, Action @finally = null)
			where TException1 : Exception
			where TException2 : Exception
			where TException3 : Exception
		{
			try
			{
				// As in the two-catch form, the first matching type wins.
				return @try()
					.Catch(catch1)
					.Catch(catch2, isSubsequentCatch: true)
					.Catch(catch3, isSubsequentCatch: true)
					.Finally(@finally);
			}
			catch (Exception e)
			{
				try
				{
					if (e is TException1)
					{
						catch1((TException1) e);
						return null;
					}
					if (e is TException2)
					{
						catch2((TException2) e);
						return null;
					}
					if (e is TException3)
					{
						catch3((TException3) e);
						return null;
					}
					throw;
				}
				finally
				{
					if (@finally != null)
					{
						var f = @finally;
						@finally = null;
						f();
					}
				}
			}
		}

		private static WorkItem Catch<TException>(this WorkItem @this, Action<TException> action, bool isSubsequentCatch = false)
			where TException : Exception
		{
			return new WorkItem.WorkItemCatch<TException>(action, @this, isSubsequentCatch);
		}

		private static WorkItem Finally(this WorkItem @this, Action action)
		{
			// A null action adds no link, so the optional finally of the Try overloads costs
			// nothing.
			if (action == null)
				return @this;
			// With onlyRunOnNotFaulted false, the action runs after a faulted item too. The copied
			// fault stays set, so it still reaches later items or is rethrown at the end of the
			// chain.
			return new WorkItem.WorkItemSync(action, WorkItemContinuationType.Synchronous, @this, false);
		}

		/// <summary>
		/// Replacement for <c>using</c> statement that supports a <c>using</c> block with an asynchronous resource.
		/// </summary>
		/// <typeparam name="T">The type of the resource.</typeparam>
		/// <param name="resource">A work item representing an <see cref="IDisposable"/> resource to be used by the <paramref name="statement"/>.</param>
		/// <param name="statement">A function that begins an asynchronous operation that uses the resource.</param>
		/// <returns>A work item representing the asynchronous execution of the using statement.</returns>
		public static WorkItem Using<T>(WorkItem<T> resource, Func<T, WorkItem> statement) where T : IDisposable
		{
			// The resource is unwrapped inside the continuation, so disposal covers the
			// statement's work and not the work that produced the resource.
			return resource.Then(t => new UsingHelper<T>(t.GetResult(), statement).Execute(), WorkItemContinuationType.Default);
		}

		/// <summary>
		/// Replacement for <c>using</c> statement that supports a <c>using</c> block with a synchronous resource.
		/// </summary>
		/// <typeparam name="T">The type of the resource.</typeparam>
		/// <param name="resource">An <see cref="IDisposable"/> resource to be used by the <paramref name="statement"/>.</param>
		/// <param name="statement">A function that begins an asynchronous operation that uses the resource.</param>
		/// <returns>A work item representing the asynchronous execution of the using statement.</returns>
		public static WorkItem Using<T>(T resource, Func<T, WorkItem> statement) where T : IDisposable
		{
			return new UsingHelper<T>(resource, statement).Execute();
		}

		/// <summary>
		/// Replacement for <c>using</c> statement that supports a <c>using</c> block with a synchronous resource and performs an operation that returns a result.
		/// </summary>
		/// <typeparam name="T">The type of the resource.</typeparam>
		/// <typeparam name="TResult">A type representing the result of the <paramref name="statement"/> function.</typeparam>
		/// <param name="resource">An <see cref="IDisposable"/> resource to be used by the <paramref name="statement"/>.</param>
		/// <param name="statement">A function that begins an asynchronous operation that uses the resource.</param>
		/// <returns>A work item representing the asynchronous execution of the using statement.</returns>
		public static WorkItem<TResult> Using<T, TResult>(T resource, Func<T, WorkItem<TResult>> statement) where T : IDisposable
		{
			return new UsingHelper<T, TResult>(resource, statement).Execute();
		}

		/// <summary>
		/// Replacement for <c>using</c> statement that supports a <c>using</c> block with an asynchronous resource and performs an operation that returns a result.
		/// </summary>
		/// <typeparam name="T">The type of the resource.</typeparam>
		/// <typeparam name="TResult">A type representing the result of the <paramref name="statement"/> function.</typeparam>
		/// <param name="resource">A work item representing an <see cref="IDisposable"/> resource to be used by the <paramref name="statement"/>.</param>
		/// <param name="statement">A function that begins an asynchronous operation that uses the resource.</param>
		/// <returns>A work item representing the asynchronous execution of the using statement.</returns>
		public static WorkItem<TResult> Using<T, TResult>(WorkItem<T> resource, Func<T, WorkItem<TResult>> statement) where T : IDisposable
		{
			return resource.Then(t => new UsingHelper<T, TResult>(t.GetResult(), statement).Execute(), WorkItemContinuationType.Default);
		}

		/// <summary>
		/// Replacement for <c>while</c> statement that supports a <c>while</c> block with a body that calls asynchronous methods.
		/// </summary>
		/// <param name="condition"><c>while</c> loop condition</param>
		/// <param name="statement">A function that begins an asynchronous operation in the context of the loop body.</param>
		/// <returns>A work item representing the asynchronous execution of the while loop.</returns>
		public static WorkItem While(Func<bool> condition, Func<WorkItem> statement)
		{
			return new WhileHelper(condition, statement).Execute();
		}

		/// <summary>
		/// Replacement for <c>while</c> statement that supports a <c>while</c> block with a body that calls synchronous methods that may take a long time to run.
		/// </summary>
		/// <param name="condition"><c>while</c> loop condition</param>
		/// <param name="statement">
		/// A function that begins an asynchronous operation in the context of the loop body.
		/// Return <see langword="true"/> to continue with the loop, or <see langword="false"/> to suspend execution and schedule another work item that continues the loop.
		/// </param>
		/// <returns>A work item representing the asynchronous execution of the while loop.</returns>
		public static WorkItem WhileSlice(Func<bool> condition, Func<bool> statement)
		{
			return new WhileSliceHelper(condition, statement).Execute();
		}

		/// <summary>
		/// Holds the loop state between iterations. The callback delegate is created once and
		/// reused as every iteration's continuation.
		/// </summary>
		private class ForHelper
		{
			private readonly int m_exclusiveMax;
			private readonly Func<WorkItem> m_executeNextCallback;
			private readonly int m_increment;
			private readonly Func<int, WorkItem> m_statement;
			private int m_value;

			public ForHelper(int initialValue, int exclusiveMax, int increment, Func<int, WorkItem> statement)
			{
				m_value = initialValue;
				m_exclusiveMax = exclusiveMax;
				m_increment = increment;
				m_statement = statement;

				m_executeNextCallback = ExecuteNext;
			}

			public WorkItem Execute()
			{
				// Checked before every iteration, including the first, so an empty range returns
				// null at once.
				if (m_exclusiveMax <= m_value)
					return null;

				return m_statement(m_value).Then(m_executeNextCallback, WorkItemContinuationType.Default);
			}

			/// <summary>
			/// Runs only as the continuation of the previous iteration's work, so m_value never
			/// advances while that work is pending.
			/// </summary>
			private WorkItem ExecuteNext()
			{
				m_value += m_increment;

				return Execute();
			}
		}

		/// <summary>
		/// Runs as many iterations as the statement allows in one call, then returns a work item
		/// that calls Execute again on a later pass.
		/// </summary>
		private class ForSliceHelper
		{
			private readonly int m_exclusiveMax;
			private readonly Func<WorkItem> m_executeCallback;
			private readonly int m_increment;
			private readonly Func<int, bool> m_statement;
			private int m_value;

			public ForSliceHelper(int initialValue, int exclusiveMax, int increment, Func<int, bool> statement)
			{
				m_value = initialValue;
				m_exclusiveMax = exclusiveMax;
				m_increment = increment;
				m_statement = statement;

				m_executeCallback = Execute;
			}

			public WorkItem Execute()
			{
				while (m_value < m_exclusiveMax)
				{
					bool moreWork = m_statement(m_value);

					// Advanced before moreWork is checked, so the resumed call starts at the next
					// value instead of repeating this one.
					m_value += m_increment;

					// A false return on the last value still schedules one extra pass, which
					// returns null at once.
					if (!moreWork)
						return WorkItem.Create(m_executeCallback, WorkItemContinuationType.Asynchronous);
				}

				return null;
			}
		}

		private class ForEachHelper<T>
		{
			private readonly IEnumerator<T> m_enumerator;
			private readonly Func<WorkItem> m_executeNextCallback;
			private readonly Func<T, WorkItem> m_itemAction;

			public ForEachHelper(IEnumerator<T> enumerator, Func<T, WorkItem> itemAction)
			{
				m_enumerator = enumerator;
				m_itemAction = itemAction;

				m_executeNextCallback = ExecuteNext;
			}

			public WorkItem Execute()
			{
				// Async.Try disposes the enumerator when the loop completes or faults, and also
				// when the first MoveNext throws synchronously.
				return Async.Try(m_executeNextCallback, () =>
				{
					if (m_enumerator != null)
						m_enumerator.Dispose();
				});
			}

			private WorkItem ExecuteNext()
			{
				if (!m_enumerator.MoveNext())
					return null;

				// MoveNext is called again only from the continuation of this item's work, so the
				// enumerator is never advanced while an item is in progress.
				return m_itemAction(m_enumerator.Current).Then(m_executeNextCallback, WorkItemContinuationType.Default);
			}
		}

		private class ForEachSliceHelper<T>
		{
			private readonly IEnumerator<T> m_enumerator;
			private readonly Func<WorkItem> m_executeNextCallback;
			private readonly Func<T, bool> m_itemAction;

			public ForEachSliceHelper(IEnumerator<T> enumerator, Func<T, bool> itemAction)
			{
				m_enumerator = enumerator;
				m_itemAction = itemAction;

				m_executeNextCallback = ExecuteNext;
			}

			public WorkItem Execute()
			{
				// Each resumed slice is nested inside the work item ExecuteNext first returned, so
				// disposal waits for every slice.
				return Async.Try(m_executeNextCallback, () =>
				{
					if (m_enumerator != null)
						m_enumerator.Dispose();
				});
			}

			private WorkItem ExecuteNext()
			{
				// The enumerator keeps its position across slices, and a resumed call continues
				// with the next MoveNext.
				while (m_enumerator.MoveNext())
				{
					bool moreWork = m_itemAction(m_enumerator.Current);
					if (!moreWork)
						return WorkItem.Create(m_executeNextCallback, WorkItemContinuationType.Asynchronous);
				}

				return null;
			}
		}

		private class UsingHelper<T> where T : IDisposable
		{
			private readonly T m_resource;
			private readonly Func<T, WorkItem> m_statement;

			public UsingHelper(T resource, Func<T, WorkItem> statement)
			{
				m_resource = resource;
				m_statement = statement;
			}

			public WorkItem Execute()
			{
				// A null resource is skipped at disposal, as in a C# using statement. Dispose also
				// runs if the statement throws before returning work.
				return Async.Try(() => m_statement(m_resource), () =>
				{
					if (m_resource != null)
						m_resource.Dispose();
				});
			}
		}

		private class UsingHelper<T, TResult> where T : IDisposable
		{
			private readonly T m_resource;
			private readonly Func<T, WorkItem<TResult>> m_statement;

			public UsingHelper(T resource, Func<T, WorkItem<TResult>> statement)
			{
				m_resource = resource;
				m_statement = statement;
			}

			public WorkItem<TResult> Execute()
			{
				return Async.Try(() => m_statement(m_resource), () =>
				{
					if (m_resource != null)
						m_resource.Dispose();
				});
			}
		}

		private class WhileHelper
		{
			private readonly Func<WorkItem> m_executeCallback;
			private readonly Func<bool> m_condition;
			private readonly Func<WorkItem> m_statement;

			public WhileHelper(Func<bool> condition, Func<WorkItem> statement)
			{
				m_condition = condition;
				m_statement = statement;

				m_executeCallback = Execute;
			}

			public WorkItem Execute()
			{
				// Evaluated before the first body and afterwards only once each body's work has
				// completed, so the body may never run.
				if (!m_condition())
					return null;

				return m_statement().Then(m_executeCallback, WorkItemContinuationType.Default);
			}
		}

		private class WhileSliceHelper
		{
			private readonly Func<bool> m_condition;
			private readonly Func<WorkItem> m_executeCallback;
			private readonly Func<bool> m_statement;

			public WhileSliceHelper(Func<bool> condition, Func<bool> statement)
			{
				m_condition = condition;
				m_statement = statement;

				m_executeCallback = Execute;
			}

			public WorkItem Execute()
			{
				// Rechecked on every resumed pass before the body runs again.
				while (m_condition())
				{
					bool moreWork = m_statement();
					if (!moreWork)
						return WorkItem.Create(m_executeCallback, WorkItemContinuationType.Asynchronous);
				}
				return null;
			}
		}
	}
}
