namespace Relativity.Transfer.Aspera.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AsperaStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AsperaStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Relativity.Transfer.Aspera.Resources.AsperaStrings", typeof(AsperaStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an attempt to add a source of unknown type. Only UNC paths and files are allowed.
        /// </summary>
        internal static string AddSourceExcpetionMessage {
            get {
                return ResourceManager.GetString("AddSourceExcpetionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generally, this error indicates that the destination path already exists with different permissions..
        /// </summary>
        internal static string AlreadyExistsError {
            get {
                return ResourceManager.GetString("AlreadyExistsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An ambiguous target path was given, such as one that ends in a “/”..
        /// </summary>
        internal static string AmbiguousTargerError {
            get {
                return ResourceManager.GetString("AmbiguousTargerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Worksace credential needs to be provided because the admin workspace is not in native file share location..
        /// </summary>
        internal static string AsperaBulkLoadWorkspaceCredentialNotDefinedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaBulkLoadWorkspaceCredentialNotDefinedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session must provide this information to change the data rate.
        /// </summary>
        internal static string AsperaChangeDataRateExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaChangeDataRateExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node authentication is not used. Configuration needs to be updated..
        /// </summary>
        internal static string AsperaClientConfigurationTypeForNodeExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaClientConfigurationTypeForNodeExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FaspManager reported an error: {0}.
        /// </summary>
        internal static string AsperaClientFaspManagerExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaClientFaspManagerExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The transfer was not successful: {0}.
        /// </summary>
        internal static string AsperaClientTransferExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaClientTransferExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aspera Session is empty as there was no transfer done. Check the log for problems..
        /// </summary>
        internal static string AsperaClientTransferResultMessage {
            get {
                return ResourceManager.GetString("AsperaClientTransferResultMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to connect to {0}:{1} tcp and udp. Please make sure that both ports 33001 (tcp) and 33001 (udp) on your Relativity server are open..
        /// </summary>
        internal static string AsperaConnectionTestPortsFailedMessage {
            get {
                return ResourceManager.GetString("AsperaConnectionTestPortsFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully connected to {0}:{1} tcp and udp..
        /// </summary>
        internal static string AsperaConnectionTestPortsMessage {
            get {
                return ResourceManager.GetString("AsperaConnectionTestPortsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The credential that you are using to connect to the file share might not be supported. If you just upgraded your Transfer client please consider changing the authenication method because credentials now can be embedded directly into archives used for connecting to the Node API Server. {0}.
        /// </summary>
        internal static string AsperaCredentialUnsupportedHintExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaCredentialUnsupportedHintExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The transfer was started, but the client failed to start it. It was possibly disconnected from the Aspera Connect service. Please check the status icon in the system tray and try again. If this problem continues, the Aspera Connect service may need to be reinstalled..
        /// </summary>
        internal static string AsperaFailedCreateJobMessage {
            get {
                return ResourceManager.GetString("AsperaFailedCreateJobMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;TargetFileShare&apos; property is null and the Admin Workspace is not a Native File Repository..
        /// </summary>
        internal static string AsperaInvalidTargetFileShareAdminWorkspaceExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaInvalidTargetFileShareAdminWorkspaceExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer failed due to following errors: {0}.
        /// </summary>
        internal static string AsperaJobFailedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaJobFailedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target credential needs to be provided because the target file share is not in native file share location..
        /// </summary>
        internal static string AsperaNativeWorkspaceCredentialNotDefinedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaNativeWorkspaceCredentialNotDefinedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node credential is not defined and is required..
        /// </summary>
        internal static string AsperaNodeCredentialNotDefinedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaNodeCredentialNotDefinedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer credential was not present. Transfer Credential must be not null and constructed with System.Net.CredentialCache..
        /// </summary>
        internal static string AsperaNoTransferCredentialExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaNoTransferCredentialExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource was missing error.
        /// </summary>
        internal static string AsperaResourceMissingError {
            get {
                return ResourceManager.GetString("AsperaResourceMissingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Private Aspera Client Configuration must contain a non-empty value for non-anonymous access to Aspera Node.
        /// </summary>
        internal static string AsperaSecurityTokenArgumentExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSecurityTokenArgumentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem with the transfer job session. Message: {0}.
        /// </summary>
        internal static string AsperaSessionFailedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSessionFailedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A Session must be initialized before this operation can be performed.
        /// </summary>
        internal static string AsperaSessionNotInitializedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSessionNotInitializedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SourcePath must be specified.
        /// </summary>
        internal static string AsperaSourcePathArgumentExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSourcePathArgumentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more of the following credential fields contained null values: username, password, sshPrivateKeyFile, sshPassphrase..
        /// </summary>
        internal static string AsperaSpecifiedCredentialFieldsExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSpecifiedCredentialFieldsExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The credential does not specify a value for sshPrivateKeyFile that exists in the filesystem.
        /// </summary>
        internal static string AsperaSshPrivateKeyFileNotFoundArgumentExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaSshPrivateKeyFileNotFoundArgumentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;TargetFileShare&apos; and &apos;TransferCredential&apos; properties are null and the Admin Workspace is not a Native File Repository..
        /// </summary>
        internal static string AsperaTargetFileShareAndTransferCredentialNullAdminWorkspaceExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTargetFileShareAndTransferCredentialNullAdminWorkspaceExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TargetPath must be specified.
        /// </summary>
        internal static string AsperaTargetPathArgumentExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTargetPathArgumentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSH authentication failed. Please re-enter your credentials..
        /// </summary>
        internal static string AsperaTestConnectionAuthenticationMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionAuthenticationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server authentication using node username and password failed because the Node API could not find following file: {0}..
        /// </summary>
        internal static string AsperaTestConnectionDeleteFileNodeFailedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionDeleteFileNodeFailedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception of type System.PlatformNotSupportedException was encountered when attempting to check the Aspera Version. This may be due to an incorrect configuration (32bit/64bit) on the Distributed instance:.
        /// </summary>
        internal static string AsperaTestConnectionEnvironmentExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionEnvironmentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception of type {0} was encountered within the Aspera Connection Testing process..
        /// </summary>
        internal static string AsperaTestConnectionExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check whether the port is correct, provided value {0}. Make sure the SSH port on the destination server is open and accessible..
        /// </summary>
        internal static string AsperaTestConnectionFailedInvalidPortOrBlockedMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFailedInvalidPortOrBlockedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check whether the port is correct, provided value {0}. Check whether the hostname is valid, provided value {1}. Make sure the the server is running..
        /// </summary>
        internal static string AsperaTestConnectionFailedInvalidPortOrHostOrServerDownMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFailedInvalidPortOrHostOrServerDownMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check whether the port is open. SSH is needed to connect to send the files. Provided value {0}..
        /// </summary>
        internal static string AsperaTestConnectionFailedSshPortMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFailedSshPortMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check whether the port is open for transfer of the files. UDP is needed and used to send the files. Provided value {0}..
        /// </summary>
        internal static string AsperaTestConnectionFailedUdpPortMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFailedUdpPortMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The transfer completed, but one or more files had an issue. This likely indicates that the specified credentials or aspera password was incorrect or is not defined on the server. Check the related document and review the website and node credential information..
        /// </summary>
        internal static string AsperaTestConnectionFaspFailedMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFaspFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not check whether the file exists on the server because the API server could not find the following file: {0}..
        /// </summary>
        internal static string AsperaTestConnectionFileExistsNodeFailedExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFileExistsNodeFailedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to locate the test file: {0}..
        /// </summary>
        internal static string AsperaTestConnectionFileNotFoundExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFileNotFoundExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the path, unable to find a matching file share. Make sure the path is valid and can be reached. Used path: {0}. Available file shares: {1}..
        /// </summary>
        internal static string AsperaTestConnectionFileShareNotFoundAndInvalidFileSharesExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFileShareNotFoundAndInvalidFileSharesExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the path, unable to find a matching file share. Make sure the path is valid and can be reached. Used path: {0}..
        /// </summary>
        internal static string AsperaTestConnectionFileShareNotFoundExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionFileShareNotFoundExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the host: {0}.
        /// </summary>
        internal static string AsperaTestConnectionHostExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionHostExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to read the log file: {0}.
        /// </summary>
        internal static string AsperaTestConnectionLogFileNotFoundExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionLogFileNotFoundExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot use empty credentials, no password or ssh key is present..
        /// </summary>
        internal static string AsperaTestConnectionNoCredentialMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionNoCredentialMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server authentication using node username and password failed because the API server did not authenticate with the provided credentials. Please re-enter your node credentials..
        /// </summary>
        internal static string AsperaTestConnectionNodeCredentialNotFoundExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionNodeCredentialNotFoundExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server authentication using node username and password failed because the API server did not delete the file {0}..
        /// </summary>
        internal static string AsperaTestConnectionNodeDeleteFileErrorExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionNodeDeleteFileErrorExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} was not uploaded to the server. There may be an issue resolving\allowing the hashed link directory structure.
        /// </summary>
        internal static string AsperaTestConnectionNodeExistsErrorExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionNodeExistsErrorExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server authentication using node username and password failed because the API server could not find following file: {0}..
        /// </summary>
        internal static string AsperaTestConnectionNodeFileNotFoundExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionNodeFileNotFoundExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password is null or whitespace..
        /// </summary>
        internal static string AsperaTestConnectionPasswordExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionPasswordExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal error: {0} occurred while running the Aspera Connection Tester..
        /// </summary>
        internal static string AsperaTestConnectionProcessExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionProcessExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support Check did not run because full log is not available. Setup compliance check is disabled. Contact support..
        /// </summary>
        internal static string AsperaTestConnectionSupportCheckDoesNotExistMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionSupportCheckDoesNotExistMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal error occurred while reading the documented ClientID from the Aspera log. Setup compliance check is disabled. Contact support..
        /// </summary>
        internal static string AsperaTestConnectionSupportCheckFailedMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionSupportCheckFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support Check did not find a match on the Aspera file share. Contact support..
        /// </summary>
        internal static string AsperaTestConnectionSupportCheckNoFileShareMatchMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionSupportCheckNoFileShareMatchMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username is null or whitespace..
        /// </summary>
        internal static string AsperaTestConnectionUserNameExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTestConnectionUserNameExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The provided transfer credential is not valid for the admin workspace..
        /// </summary>
        internal static string AsperaTransferCredentialInvalidWorkspaceExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaTransferCredentialInvalidWorkspaceExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Share must not be null when the file share &apos;is alias&apos; property is set to true and Aspera Node API connection is set to anonymous..
        /// </summary>
        internal static string AsperaUncPathResolverFileShareNullExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaUncPathResolverFileShareNullExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong number of folders in path. Must be two levels deep. Used path: {0}. Contact support to change the number of levels handled by the path resolver. .
        /// </summary>
        internal static string AsperaUncPathResolverFolderCountExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaUncPathResolverFolderCountExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected doc root folder does not match actual folder. Expected {0}, Actual {1}. .
        /// </summary>
        internal static string AsperaUncPathResolverFolderNameMatchExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaUncPathResolverFolderNameMatchExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of levels in path is wrong. Provided levels: {0}. Expected 2..
        /// </summary>
        internal static string AsperaUncPathResolverLevelsExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaUncPathResolverLevelsExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path <see cref=&quot;filePath&quot;/> is not a valid Posix path which the path resolver expects for this file share..
        /// </summary>
        internal static string AsperaUncPathResolverNotUnixPathExceptionMessage {
            get {
                return ResourceManager.GetString("AsperaUncPathResolverNotUnixPathExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to resolve identity or permissions..
        /// </summary>
        internal static string AuthenticationError {
            get {
                return ResourceManager.GetString("AuthenticationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The user does not have sufficient permissions to do the transfer. Contact you Relativity administrator for access..
        /// </summary>
        internal static string AuthorizationError {
            get {
                return ResourceManager.GetString("AuthorizationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A configuration parameter of the file transfer is incorrect..
        /// </summary>
        internal static string BadConfigurationError {
            get {
                return ResourceManager.GetString("BadConfigurationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid symbol is used in the path to the file. Check whether it contains forbidden or invalid characters..
        /// </summary>
        internal static string BadPathError {
            get {
                return ResourceManager.GetString("BadPathError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The bandwidth measurement failed..
        /// </summary>
        internal static string BandwidthMeasurementError {
            get {
                return ResourceManager.GetString("BandwidthMeasurementError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred when attempting to change the data rate..
        /// </summary>
        internal static string ChangeDataRateError {
            get {
                return ResourceManager.GetString("ChangeDataRateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The remote endpoint could not be contacted..
        /// </summary>
        internal static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The underlying TCP connection is broken..
        /// </summary>
        internal static string ConnectionLostError {
            get {
                return ResourceManager.GetString("ConnectionLostError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The remote peer did not respond to a dial on the TCP connection..
        /// </summary>
        internal static string ConnectionTimeoutError {
            get {
                return ResourceManager.GetString("ConnectionTimeoutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Credential specified was not of type System.Net.NetworkCredential. Specify a Transfer Client that supports the type of specified Transfer Credential..
        /// </summary>
        internal static string CredentialExceptionMessage {
            get {
                return ResourceManager.GetString("CredentialExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large MTU size detected on the host from which the transfer originated. Adjust the path MTU on the sending host..
        /// </summary>
        internal static string DatagramOutOfRangeMessage {
            get {
                return ResourceManager.GetString("DatagramOutOfRangeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data transfer timed out. The underlying TCP connection is broken, but the remote endpoint is reachable..
        /// </summary>
        internal static string DataTransferTimeoutError {
            get {
                return ResourceManager.GetString("DataTransferTimeoutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This transfer ID was not found..
        /// </summary>
        internal static string DefaultError {
            get {
                return ResourceManager.GetString("DefaultError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disk read error..
        /// </summary>
        internal static string DiskReadError {
            get {
                return ResourceManager.GetString("DiskReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disk write error..
        /// </summary>
        internal static string DiskWriteError {
            get {
                return ResourceManager.GetString("DiskWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} has already been disposed, create a new instance of it to use again..
        /// </summary>
        internal static string FaspProxyDisposedExceptionMessage {
            get {
                return ResourceManager.GetString("FaspProxyDisposedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} was not initialized with the InitTransfer API call..
        /// </summary>
        internal static string FaspProxyNotInitializedExceptionMessage {
            get {
                return ResourceManager.GetString("FaspProxyNotInitializedExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File encryption error..
        /// </summary>
        internal static string FileDecryptionError {
            get {
                return ResourceManager.GetString("FileDecryptionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File encryption error..
        /// </summary>
        internal static string FileEncryptionError {
            get {
                return ResourceManager.GetString("FileEncryptionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path too long for file system. Check whether the path contains forbidden or invalid characters, whether the file root is correct, and ascp version is right for the system..
        /// </summary>
        internal static string FilePathTooLongError {
            get {
                return ResourceManager.GetString("FilePathTooLongError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File table overflow error..
        /// </summary>
        internal static string FileTableOverflowError {
            get {
                return ResourceManager.GetString("FileTableOverflowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File too big..
        /// </summary>
        internal static string FileTooBigError {
            get {
                return ResourceManager.GetString("FileTooBigError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aspera Docs error when opening an ASCP session..
        /// </summary>
        internal static string GenericAscpError {
            get {
                return ResourceManager.GetString("GenericAscpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic protocol error..
        /// </summary>
        internal static string GenericFaspProtocolError {
            get {
                return ResourceManager.GetString("GenericFaspProtocolError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control connection failed (HTTP error)..
        /// </summary>
        internal static string HttpConnectionError {
            get {
                return ResourceManager.GetString("HttpConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid symbol is used in the path to the file. Check whether it contains forbidden or invalid characters..
        /// </summary>
        internal static string IllegalCharsInPathError {
            get {
                return ResourceManager.GetString("IllegalCharsInPathError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an insecure connection..
        /// </summary>
        internal static string InsecureConnectionError {
            get {
                return ResourceManager.GetString("InsecureConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you see this error message in the status window, the fasp transfer engine has encountered an unexpected error and been forced to quit..
        /// </summary>
        internal static string InternalError {
            get {
                return ResourceManager.GetString("InternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File is a directory..
        /// </summary>
        internal static string IsDirectoryError {
            get {
                return ResourceManager.GetString("IsDirectoryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer failed to complete..
        /// </summary>
        internal static string JobCompleteFailureMessage {
            get {
                return ResourceManager.GetString("JobCompleteFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license file or key ID is already in use..
        /// </summary>
        internal static string LicenseDuplicateError {
            get {
                return ResourceManager.GetString("LicenseDuplicateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license expired..
        /// </summary>
        internal static string LicenseExpiredError {
            get {
                return ResourceManager.GetString("LicenseExpiredError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license file is illegal..
        /// </summary>
        internal static string LicenseIllegalError {
            get {
                return ResourceManager.GetString("LicenseIllegalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The paid license file was not found..
        /// </summary>
        internal static string LicenseNotFoundError {
            get {
                return ResourceManager.GetString("LicenseNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested transfer rate exceeds the maximum rate the license permits..
        /// </summary>
        internal static string LicenseRateExceededError {
            get {
                return ResourceManager.GetString("LicenseRateExceededError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient file permissions for read/write operation..
        /// </summary>
        internal static string NoPermissionsError {
            get {
                return ResourceManager.GetString("NoPermissionsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is not enough space on the destination disk to write the file..
        /// </summary>
        internal static string NoSpaceLeftError {
            get {
                return ResourceManager.GetString("NoSpaceLeftError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No such file or directory..
        /// </summary>
        internal static string NoSuchFileError {
            get {
                return ResourceManager.GetString("NoSuchFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not a directory..
        /// </summary>
        internal static string NotDirectoryError {
            get {
                return ResourceManager.GetString("NotDirectoryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files can be found to perform the transfer operation..
        /// </summary>
        internal static string NothingError {
            get {
                return ResourceManager.GetString("NothingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source file is not a regular file..
        /// </summary>
        internal static string NotRegularError {
            get {
                return ResourceManager.GetString("NotRegularError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have exhausted all memory..
        /// </summary>
        internal static string OutOfMemoryError {
            get {
                return ResourceManager.GetString("OutOfMemoryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote peer aborted session..
        /// </summary>
        internal static string PeerAbortedSessionError {
            get {
                return ResourceManager.GetString("PeerAbortedSessionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot write to a read-only file system..
        /// </summary>
        internal static string ReadOnlyFileSystemError {
            get {
                return ResourceManager.GetString("ReadOnlyFileSystemError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receiver received wrong message from sender..
        /// </summary>
        internal static string ReceiverReceiveError {
            get {
                return ResourceManager.GetString("ReceiverReceiveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receiver had error in sending a response..
        /// </summary>
        internal static string ReceiverSendError {
            get {
                return ResourceManager.GetString("ReceiverSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; was not found in the context of this session. If this Session object was rest from error, it may be necessary to re-instantiate and read state from the error..
        /// </summary>
        internal static string SessionIdArgumentExceptionMessage {
            get {
                return ResourceManager.GetString("SessionIdArgumentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Socket setup error..
        /// </summary>
        internal static string SocketSetupError {
            get {
                return ResourceManager.GetString("SocketSetupError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some files failed to transfer properly..
        /// </summary>
        internal static string SomeFilesError {
            get {
                return ResourceManager.GetString("SomeFilesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A validation pair must be configured together. Start Threshold : {0}. End Threshold {1}..
        /// </summary>
        internal static string StartValidationError {
            get {
                return ResourceManager.GetString("StartValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File stat failed on a source file. Check whether the source file has valid name and corresponds to the chosen transfer policy..
        /// </summary>
        internal static string StatFailsError {
            get {
                return ResourceManager.GetString("StatFailsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A validation pair must be configured together. Start Threshold : {0}. End Threshold {1}..
        /// </summary>
        internal static string StopValidationError {
            get {
                return ResourceManager.GetString("StopValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is not enough space on the destination disk to write the file..
        /// </summary>
        internal static string ThereIsNotEnoughtSpaceError {
            get {
                return ResourceManager.GetString("ThereIsNotEnoughtSpaceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thread could not be spawned..
        /// </summary>
        internal static string ThreadSpawnError {
            get {
                return ResourceManager.GetString("ThreadSpawnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to a validation end threshold must be greater than a validation start threshold. Start Threshold : {0}. End Threshold {1}..
        /// </summary>
        internal static string ThresholdValidationError {
            get {
                return ResourceManager.GetString("ThresholdValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many files open on the system..
        /// </summary>
        internal static string TooManyFilesOpenError {
            get {
                return ResourceManager.GetString("TooManyFilesOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Transfer not yet ready to change data rate. Try again..
        /// </summary>
        internal static string TranferNotReadyForDataRateChangeError {
            get {
                return ResourceManager.GetString("TranferNotReadyForDataRateChangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error encountered during transfer. The transfer could not be completed..
        /// </summary>
        internal static string TransferError {
            get {
                return ResourceManager.GetString("TransferError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer timed out. Check your Aspera Connect network settings or your server network settings..
        /// </summary>
        internal static string TransferTimeoutError {
            get {
                return ResourceManager.GetString("TransferTimeoutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP Time out error. Check the configuration settings of the corporate firewall, anti-virus software, etc. to ensure UDP is open on port 33001. If the firewall cannot be configured to allow for UDP, the fallback configuration can be used, which uses TPC/SSH/HTTP..
        /// </summary>
        internal static string UdpInitiationError {
            get {
                return ResourceManager.GetString("UdpInitiationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account is invalid or disabled on that server..
        /// </summary>
        internal static string UnauthorizedError {
            get {
                return ResourceManager.GetString("UnauthorizedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undefined error..
        /// </summary>
        internal static string UndefinedError {
            get {
                return ResourceManager.GetString("UndefinedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unexpected exception was thrown by an event handler: {0}..
        /// </summary>
        internal static string UnexpectedEventHandlerException {
            get {
                return ResourceManager.GetString("UnexpectedEventHandlerException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong use of config file..
        /// </summary>
        internal static string UsageError {
            get {
                return ResourceManager.GetString("UsageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The user canceled the transfer..
        /// </summary>
        internal static string UserCancelError {
            get {
                return ResourceManager.GetString("UserCancelError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Internal) VLink unavailable for transfer..
        /// </summary>
        internal static string VLinkError {
            get {
                return ResourceManager.GetString("VLinkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace Upload/Download locations have not been provided and are required for AsperaClient instances configured with native dataspace enabled..
        /// </summary>
        internal static string WorkspaceExceptionMessage {
            get {
                return ResourceManager.GetString("WorkspaceExceptionMessage", resourceCulture);
            }
        }
    }
}
