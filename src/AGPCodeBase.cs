namespace DORLERO {
    // Parts of the generator that this project model only holds: code base, generation cache, file cache and source control commits
    public class AGPCodeBase {
    }

    /// <summary>
    /// The project's GenCache field starts as null, while FileCache gets an instance.
    /// </summary>
    internal class AGPCache {
    }

    internal class AGPFileCache {
    }

    public class AGProjectCommit {
    }
}
