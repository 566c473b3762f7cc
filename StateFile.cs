/*
 * Holds the settings for one ILMerge run (output path, primary and other input assemblies, key
 * file, target kind, PDB and zero-PE-kind flags) and stores them as XML through XmlSerializer.
 * Load returns a default instance when the file is missing and otherwise deserializes with DTD
 * processing prohibited. Merge lists the inputs with the primary assembly first, maps TargetType
 * onto ILMerge.Kind, runs the merge with logging to a .log file beside the output, and returns
 * that log text or an error message.
 */
namespace Gilma {
	using System;
	using System.IO;
	using System.Collections.Specialized;
	using System.Xml;
	using System.Xml.Serialization;

	using ILMerging;

	[XmlInclude(typeof(StateFile))]
	public class StateFile {
		private string outputFile = "";
		private string primaryAssembly = "";
		private string keyFile = "";
		private StringCollection otherAssemblies = new StringCollection();
		private bool includePdb = false;
		private bool myZeroPeKind = false;
		private TargetType type = TargetType.Auto;

		public StateFile() {}

		public string OutputFile {
			get { return outputFile; }
			set { outputFile = value; }
		}

		public string PrimaryAssembly {
			get { return primaryAssembly; }
			set { primaryAssembly = value; }
		}

		public string KeyFile {
			get { return keyFile; }
			set { keyFile = value; }
		}

		public StringCollection OtherAssemblies {
			get { return otherAssemblies; }
			set { otherAssemblies = value; }
		}

		public bool ZeroPeKind {
			get { return myZeroPeKind; }
			set { myZeroPeKind = value; }
		}

		public TargetType Type {
			get { return type; }
			set { type = value; }
		}

		public bool IncludePdb{
			get{ return includePdb; }
			set{ includePdb = value; }
		}

		/// <summary>
		/// Exceptions from creating or running the serializer are caught and ignored, so Save
		/// returns normally even when nothing was written.
		/// </summary>
		public void Save(string path) {
			TextWriter tw = new StreamWriter(path);
			XmlSerializer xser = null;
			try { xser = new XmlSerializer(typeof(StateFile)); }
			catch (Exception e) { e.ToString(); }

			try { xser.Serialize(tw, this); }
			catch (Exception e) { e.ToString(); }

			tw.Close();
		}

		public static StateFile Load(string filename) {
			StateFile sf = null;
			// A deserialization exception still propagates to the caller, but the finally block
			// closes the reader first.
			if( File.Exists(filename) ) {
				TextReader tr = new StreamReader(filename);
				XmlSerializer xser = new XmlSerializer(typeof(StateFile));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				try { sf = (StateFile)xser.Deserialize(XmlReader.Create(tr, settings)); }
				finally { tr.Close(); }
			}else {
				sf = new StateFile();
			}
			return sf;
		}

		/// <summary>
		/// XmlSerializer calls this by naming convention, so an empty OtherAssemblies collection is
		/// left out of the XML.
		/// </summary>
		public bool ShouldSerializeOtherAssemblies() {
			return (otherAssemblies.Count > 0);
		}

		public System.Text.StringBuilder Merge() {
			ILMerge merger = new ILMerge();
			// The array is one longer than the other list, so two other assemblies give three
			// entries with the primary at index 0.
			string[] assemblies = new string[otherAssemblies.Count+1];
			assemblies[0] = primaryAssembly;
			int i=1;
			foreach(string s in otherAssemblies) { assemblies[i++] = s; }

			switch(type) {
				case TargetType.Auto:
					merger.TargetKind = ILMerge.Kind.SameAsPrimaryAssembly;
					break;
				case TargetType.Dll:
					merger.TargetKind = ILMerge.Kind.Dll;
					break;
				case TargetType.Exe:
					merger.TargetKind = ILMerge.Kind.Exe;
					break;
				case TargetType.WinExe:
					merger.TargetKind = ILMerge.Kind.WinExe;
					break;
				// Any other value leaves TargetKind at ILMerge's default.
				default:
					break;
			}

			merger.SetInputAssemblies(assemblies);
			merger.OutputFile = outputFile;
			merger.AllowZeroPeKind = myZeroPeKind;
			merger.DebugInfo = includePdb;
			merger.Log = true;
			// An empty key file leaves KeyFile unset.
			if( keyFile.Length > 0 ) { merger.KeyFile = keyFile; }

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			StreamReader sr = null;
			try {
				// Drops the last four characters of the output name, e.g. "app.dll" becomes "app.log";
				// a name shorter than four characters is reported as an error.
				merger.LogFile = OutputFile.Remove(outputFile.Length-4)+".log";
				// Deleting the old log means the text read after the merge comes only from this
				// run.
				if( File.Exists(merger.LogFile) ) {
					File.Delete(merger.LogFile);
				}
				merger.Merge();
				sr = File.OpenText(merger.LogFile);
				string temp;
				// Each line is followed by a newline, and the final null read appends nothing.
				do{
					temp = sr.ReadLine();
					sb.Append(temp);
					if( temp != null ) { sb.Append("\n"); }
				}while(temp != null);
				sr.Close();
			}catch(Exception e) {
				// The message follows whatever log text was already read.
				sb.Append("Error Occurred in processing\n"+e.Message);
				if( sr != null )
					sr.Close();
			}

			return sb;
		}
		public enum TargetType : uint { Auto, Dll, Exe, WinExe }
	}
}
