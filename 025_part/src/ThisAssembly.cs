/// <summary>
/// Exposes Git and version data as compile-time constants in nested classes, so code can read the
/// branch, commit and version without looking them up at runtime.
/// </summary>
class ThisAssembly
{
	public class Git
	{
		public class BaseVersion
		{
			public const string Major = "5";
			public const string Minor = "0";
			public const string Patch = "0";
		}

		public class SemVer
		{
			public const string Major = "5";
			public const string Minor = "0";
			public const string Patch = "999";
			public const string Label = "";
			public const string DashLabel = "";
			public const string Source = "File";
		}

		public const string Branch = "release-5.0.0-sr16";
		/// <summary>
		/// Commit is the first nine characters of Sha.
		/// </summary>
		public const string Commit = "88b70ad28";
		public const string Sha = "88b70ad2824a4f40fa2ef056439ada9dc3e85ab4";
		public const string Commits = "999";
		public const string Tag = "release-5.0.0-sr16";
		public const string BaseTag = "release-5.0.0-sr16";
		public const bool IsDirty = false;
		/// <summary>
		/// Holds IsDirty as text.
		/// </summary>
		public const string IsDirtyString = "false";
	}
}
