/*
 * Wraps another data model provider so each of its three methods always returns a Task. A
 * synchronous throw from the inner provider becomes a faulted task carrying that exception, and a
 * null result becomes a faulted task holding an InvalidOperationException, so callers meet every
 * failure only when they await.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
	internal class DataModelProviderWrapper : IRVDataModelProvider
	{
		private readonly IRVDataModelProvider _innerProvider;

		public DataModelProviderWrapper(IRVDataModelProvider innerProvider)
		{
			// The provider is not checked here; if it is null, each call throws inside its try
			// block and comes back as a faulted task.
			_innerProvider = innerProvider;
		}

		public Task<List<RVDataModelCalculatedField>> GetCalculatedFieldsAsync(RVDataSourceItem dsItem, IRequestContext userContext)
		{
			try
			{
				var task = _innerProvider.GetCalculatedFieldsAsync(dsItem, userContext);
				// Awaiting a null Task would throw a NullReferenceException, so a faulted task
				// with a named error is returned instead.
				if (task == null)
				{
					return Task.FromException<List<RVDataModelCalculatedField>>(
						new InvalidOperationException("GetCalculatedFieldsAsync returned null instead of a Task"));
				}
				return task;
			}
			catch (Exception ex)
			{
				return Task.FromException<List<RVDataModelCalculatedField>>(ex);
			}
		}

		public Task<List<RVDataModelMeasure>> GetMeasuresAsync(RVDataSourceItem dsItem, IRequestContext userContext)
		{
			try
			{
				var task = _innerProvider.GetMeasuresAsync(dsItem, userContext);
				if (task == null)
				{
					return Task.FromException<List<RVDataModelMeasure>>(
						new InvalidOperationException("GetMeasuresAsync returned null instead of a Task"));
				}
				return task;
			}
			catch (Exception ex)
			{
				return Task.FromException<List<RVDataModelMeasure>>(ex);
			}
		}

		public Task<List<RVDataModelField>> EditSchemaAsync(RVDataSourceItem dsItem, List<RVDataModelField> baseSchema, IRequestContext requestContext)
		{
			try
			{
				var task = _innerProvider.EditSchemaAsync(dsItem, baseSchema, requestContext);
				if (task == null)
				{
					return Task.FromException<List<RVDataModelField>>(
						new InvalidOperationException("EditSchemaAsync returned null instead of a Task"));
				}
				return task;
			}
			catch (Exception ex)
			{
				return Task.FromException<List<RVDataModelField>>(ex);
			}
		}
	}
}
