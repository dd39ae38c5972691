/*
 * Holds a name and a long number, and reads or writes them through the JServer reader and writer,
 * always number first and then name.
 */
using netclient;

namespace Weiqi.Info {
    public class Person {
		public Person(string n, long r) {
			this.Name = n;
			this.Number = r; 
		}
		public string Name {
			get { return this.name; }
			set { this.name = value;}
		}
		public long Number {
			get { return this.number; }
			set { this.number = value; }
		}

		public static Person Read(JServerReader jr) {
			// Empty name and zero are placeholders that the two reads below overwrite.
			Person r = new Person("", 0);
			r.Number = jr.ReadLong();
			r.Name = jr.ReadString();
			return r;
		}
		/// <summary>
		/// The field order here must stay the same as in Read.
		/// </summary>
		public static void Write(JServerWriter w, Person r) { w.Write(r.Number);
			w.Write(r.Name); }
		private string name;
		private long number;
	}
}
