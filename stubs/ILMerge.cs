// Stand-in for ILMerging.ILMerge from the ILMerge package, which cannot run under Mono: its reader
// calls kernel32 (ReadFile, CreateFileMapping), so every merge fails. It keeps only the members
// StateFile.Merge calls and hands the merge to the ILRepack package, whose RepackOptions carry the
// same option names.
namespace ILMerging {
	using System.IO;

	using ILRepacking;

	public class ILMerge {
		public enum Kind {
			SameAsPrimaryAssembly = ILRepack.Kind.SameAsPrimaryAssembly,
			Dll = ILRepack.Kind.Dll,
			Exe = ILRepack.Kind.Exe,
			WinExe = ILRepack.Kind.WinExe
		}

		// Repack throws NullReferenceException when no search directories are set.
		private RepackOptions options = new RepackOptions { SearchDirectories = new string[0] };

		public Kind TargetKind {
			get { return (Kind)options.TargetKind; }
			set { options.TargetKind = (ILRepack.Kind)value; }
		}

		public string OutputFile {
			get { return options.OutputFile; }
			set { options.OutputFile = value; }
		}

		public bool AllowZeroPeKind {
			get { return options.AllowZeroPeKind; }
			set { options.AllowZeroPeKind = value; }
		}

		public bool DebugInfo {
			get { return options.DebugInfo; }
			set { options.DebugInfo = value; }
		}

		public bool Log {
			get { return options.Log; }
			set { options.Log = value; }
		}

		public string LogFile {
			get { return options.LogFile; }
			set { options.LogFile = value; }
		}

		public string KeyFile {
			get { return options.KeyFile; }
			set { options.KeyFile = value; }
		}

		public void SetInputAssemblies(string[] assemblies) {
			options.InputAssemblies = assemblies;
		}

		/// <summary>
		/// Merges, throwing when the merge fails. Through its API ILRepack logs to the console only,
		/// so its lines are written to LogFile here while Log is on.
		/// </summary>
		public void Merge() {
			using( TextWriter log = options.Log ? new StreamWriter(options.LogFile) : TextWriter.Null ) {
				new ILRepack(options, new LogWriter(log)).Repack();
			}
		}

		private class LogWriter : ILogger {
			private TextWriter writer;

			public LogWriter(TextWriter writer) { this.writer = writer; }

			public bool ShouldLogVerbose { get; set; }

			public void Log(object str) { writer.WriteLine(str); }

			public void Error(string msg) { Log("ERROR: " + msg); }

			public void Warn(string msg) { Log("WARN: " + msg); }

			public void Info(string msg) { Log("INFO: " + msg); }

			public void Verbose(string msg) {
				if( ShouldLogVerbose ) { Log("VERBOSE: " + msg); }
			}

			public void DuplicateIgnored(string ignoredType, object ignoredObject) {
				Log("Ignoring duplicate " + ignoredType + " " + ignoredObject);
			}
		}
	}
}
