/// <summary>
/// MergeDelegate is a delegate that will be called once the data files on the cloud have been compared against the local data files.
/// </summary>
public delegate void MergeDelegate(DataFile hottest, DataFile original, string latestMergedName);
