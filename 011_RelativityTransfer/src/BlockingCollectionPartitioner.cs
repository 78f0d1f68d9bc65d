namespace Relativity.Transfer
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;

	/// <summary>
	/// Provides a dynamic partitioning for a <see cref="BlockingCollection{T}"/>.
	/// </summary>
	/// <typeparam name="T">
	/// Specifies the type of the data in the collection.
	/// </typeparam>
	internal class BlockingCollectionPartitioner<T> : Partitioner<T>
	{
		/// <summary>
		/// Represents the underlying collection.
		/// </summary>
		private readonly BlockingCollection<T> collection;

		/// <summary>
		/// Represents the cancellation token container.
		/// </summary>
		private readonly CancellationToken token;

		/// <summary>
		/// Initializes a new instance of the <see cref="BlockingCollectionPartitioner{T}"/> class.
		/// </summary>
		/// <param name="collection">
		/// The underlying collection.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		internal BlockingCollectionPartitioner(BlockingCollection<T> collection, CancellationToken token)
		{
			// Only the collection is checked; a default token is accepted and simply never
			// cancels.
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			this.token = token;
			this.collection = collection;
		}

		/// <summary>
		/// Indicates whether additional partitions can be created dynamically.
		/// </summary>
		/// <returns>
		/// The bool value indicating whether additional partitions can be created.
		/// </returns>
		public override bool SupportsDynamicPartitions
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Partitions the underlying collection into the given number of partitions.
		/// </summary>
		/// <param name="partitionCount">
		/// The number of partitions to create.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="partitionCount"/> is lesser than 1.
		/// </exception>
		/// <returns>
		/// The list with created partitions.
		/// </returns>
		public override IList<IEnumerator<T>> GetPartitions(int partitionCount)
		{
			// Zero or negative counts are rejected before any enumerator is created.
			if (partitionCount < 1)
			{
				throw new ArgumentOutOfRangeException("partitionCount");
			}

			// Every partition shares one consuming enumerable, so each item is taken by exactly
			// one partition, and a partition blocks while the queue is empty until adding
			// completes or the token is cancelled.
			var dynamicPartitioner = this.GetDynamicPartitions();
			return Enumerable.Range(0, partitionCount)
				.Select(_ => dynamicPartitioner.GetEnumerator()).ToArray();
		}

		/// <summary>
		/// Creates an object that can partition the underlying collection into a variable number of partitions.
		/// </summary>
		/// <returns>
		/// An object that can create partitions over the underlying data source.
		/// </returns>
		public override IEnumerable<T> GetDynamicPartitions()
		{
			// Cancelling the token makes waiting consumers throw OperationCanceledException
			// instead of ending quietly.
			return this.collection.GetConsumingEnumerable(this.token);
		}
	}
}
