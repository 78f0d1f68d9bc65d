using System;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
    /// <summary>
    /// Serializes a path batch.
    /// </summary>
    internal class BatchSerializer : IBatchSerializer
    {
        private readonly PathEnumeratorContext context;
        private readonly IPathValidationProvider pathValidator;

        internal PathSearchStorage Storage { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchSerializer"/> class.
        /// </summary>
        /// <param name="batchDirectory">Batch directory.</param>
        /// <param name="context">Path folder enumerator context.</param>
        /// <param name="pathValidator">A provider used to validate paths.</param>
        /// <param name="logger">The logging mechanism.</param>
        internal BatchSerializer(string batchDirectory, PathEnumeratorContext context, IPathValidationProvider pathValidator, ITransferLog logger) : this(batchDirectory, TransferDirection.Upload, context, pathValidator, logger)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchSerializer"/> class.
        /// </summary>
        /// <param name="batchDirectory">Batch directory.</param>
        /// <param name="direction">The direction of the transfer.</param>
        /// <param name="context">Path folder enumerator context.</param>
        /// <param name="pathValidator">A provider used to validate paths.</param>
        /// <param name="logger">The logging mechanism.</param>
        internal BatchSerializer(
            string batchDirectory,
            TransferDirection direction,
            PathEnumeratorContext context,
            IPathValidationProvider pathValidator,
            ITransferLog logger)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (pathValidator == null)
            {
                throw new ArgumentNullException(nameof(pathValidator));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            this.pathValidator = pathValidator;
            this.context = context;
            // LocalPaths is true only for uploads, where the source paths are on this machine.
            this.Storage = new PathSearchStorage(context, new JsonFileSerializer(), logger)
            {
                BatchDirectory = batchDirectory,
                LocalPaths = direction == TransferDirection.Upload,
                StartTime = DateTime.Now
            };
        }

        /// <inheritdoc />
        public void AddTransferPath(TransferPath path)
        {
            // Every path is stored, including failed ones, so the batch can report its errors as
            // well as its serialized paths.
            PathValidationResult result = this.pathValidator.Validate(path);
            this.Storage.Add(path, result);
            if (result.IsOk)
            {
                // Progress is published only for valid paths, so rejected paths never count as
                // found work.
                this.context.PublishProgress(false, this.Storage);
            }
        }

        /// <inheritdoc />
        public Task<SerializedPathsResult> CreateBatchAsync()
        {
            // The true flag is passed on every call, so each batch request saves whatever storage
            // holds at that point.
            this.Storage.Save(true);
            // The elapsed time is measured from StartTime, which the constructor sets, so it
            // covers the whole life of this serializer.
            return Task.FromResult(new SerializedPathsResult(this.context.SearchPaths, this.Storage.SerializedPaths, this.Storage.PathErrors, true, DateTime.Now - this.Storage.StartTime));
        }
    }
}
