/*
 * Checks CustomObjectConverter's round trip between an object and a member table, its text
 * validation, and GUIFuncLib.GetDisplayProperties. The tests use a Settings object that mixes
 * fields, properties, a base class, nested objects, an array and collections. The expected strings
 * fix the row order, so the row indices in the second test depend on it.
 */
using System;
using System.Collections;
using System.Data;
using Xunit;

namespace CyreZo.Tests
{
	public class ConverterTests
	{
		public class Inner
		{
			public string Text = "";
		}

		/// <summary>
		/// The first test expects the base class's field after all of Settings' fields, and its
		/// property last, after Settings' properties.
		/// </summary>
		public class Base
		{
			public int Version;
			public string Owner { get; set; }
		}

		public class Settings : Base
		{
			public int Count;
			public string Cancel = "";
			public string Note;
			public NetworkType Network;
			public double Weight;
			public long Total;
			public char Mark;
			/// <summary>
			/// The array gets a row with no value, then one level-1 row per element, named by the
			/// element type, Int32.
			/// </summary>
			public int[] Codes = { 5, 6 };
			public Inner FieldChild = new Inner();
			public ArrayList Items = new ArrayList();
			/// <summary>
			/// Private fields get no row; this object is reached only through the Child property,
			/// and the empty list only through Empty.
			/// </summary>
			private Inner m_objChild = new Inner();
			public Inner Child { get { return m_objChild; } }
			private ArrayList m_arrEmpty = new ArrayList();
			public ArrayList Empty { get { return m_arrEmpty; } }
			public bool Flag { get; set; }
			public int After { get; set; }
		}

		private static Settings Sample()
		{
			Settings objSample = new Settings();
			objSample.Count = 7;
			objSample.Cancel = "stop";
			objSample.Network = NetworkType.WLAN;
			objSample.Weight = 2.25;
			// The value is above the int range (2147483647), so the long type is exercised.
			objSample.Total = 5000000000;
			objSample.Mark = 'B';
			objSample.FieldChild.Text = "field";
			objSample.Items.Add(1);
			Inner objItem = new Inner();
			objItem.Text = "item";
			objSample.Items.Add(objItem);
			objSample.Version = 3;
			objSample.Owner = "ann";
			objSample.Child.Text = "inside";
			objSample.Flag = true;
			objSample.After = 42;
			return objSample;
		}

		[Fact]
		public void ObjectToDataTableListsMembersWithTheirLevels()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			string strRows = "";
			foreach (DataRow drRow in dtSettings.Rows)
				strRows += drRow["Level"] + " " + drRow["Property"] + "=" + drRow["Value"] + "; ";
			Assert.Equal("0 Count=7; 0 Cancel=stop; 0 Note=; 0 Network=WLAN; 0 Weight=2.25; 0 Total=5000000000; 0 Mark=B; 0 Codes=; 1 Int32=5; 1 Int32=6; " +
				"0 FieldChild=; 1 Text=field; 0 Items=; 1 Int32=1; 1 Inner=; 2 Text=item; 0 Version=3; 0 Child=; 1 Text=inside; 0 Empty=; 0 Flag=True; 0 After=42; 0 Owner=ann; ", strRows);
			// Row 3 is Network; the DataType column holds the assembly-qualified type name.
			Assert.Equal(typeof(NetworkType).AssemblyQualifiedName, dtSettings.Rows[3]["DataType"]);
		}

		[Fact]
		public void DataTableToObjectRebuildsTheObjectAfterANestedMember()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			// Row indices follow the expected list of the first test: 11 is FieldChild's Text, 15
			// the second item's Text, 16 Version, 18 Child's Text and 22 Owner.
			dtSettings.Rows[0]["Value"] = "12";
			dtSettings.Rows[4]["Value"] = "3.5";
			dtSettings.Rows[5]["Value"] = "6000000000";
			dtSettings.Rows[6]["Value"] = "C";
			dtSettings.Rows[11]["Value"] = "edited";
			dtSettings.Rows[15]["Value"] = "again";
			dtSettings.Rows[16]["Value"] = "4";
			dtSettings.Rows[18]["Value"] = "changed";
			dtSettings.Rows[22]["Value"] = "bob";
			Settings objBack = (Settings)CustomObjectConverter.DataTableToObject(typeof(Settings), dtSettings);
			Assert.Equal(12, objBack.Count);
			Assert.Equal("stop", objBack.Cancel);
			// A null field was written as an empty value and comes back null, not empty.
			Assert.Null(objBack.Note);
			Assert.Equal(NetworkType.WLAN, objBack.Network);
			Assert.Equal(3.5, objBack.Weight);
			Assert.Equal(6000000000, objBack.Total);
			Assert.Equal('C', objBack.Mark);
			// Members inherited from the base class are set too.
			Assert.Equal(4, objBack.Version);
			Assert.Equal("bob", objBack.Owner);
			// The class-typed field is filled in place, and the collection gets its items back.
			Assert.Equal("edited", objBack.FieldChild.Text);
			Assert.Equal(2, objBack.Items.Count);
			// The item comes back as a boxed int equal to 1.
			Assert.Equal(1, objBack.Items[0]);
			Assert.Equal("again", ((Inner)objBack.Items[1]).Text);
			Assert.Equal("changed", objBack.Child.Text);
			// Flag and After come after the nested members, the collection's item rows and the
			// empty collection.
			Assert.Empty(objBack.Empty);
			Assert.True(objBack.Flag);
			Assert.Equal(42, objBack.After);
		}

		[Fact]
		public void IsValidValueAcceptsGoodTextAndNamesTheErrorOfBadText()
		{
			Assert.True(CustomObjectConverter.isValidValue("false", typeof(bool)));
			Assert.True(CustomObjectConverter.isValidValue("-42", typeof(int)));
			Assert.True(CustomObjectConverter.isValidValue("GSM", typeof(NetworkType)));
			Assert.True(CustomObjectConverter.isValidValue("anything", typeof(long)));
			Assert.Equal(CustomObjectConverter.STR_ERR_BOOL, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("yes", typeof(bool))).Message);
			Assert.Equal(CustomObjectConverter.STR_ERR_INT, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("4x", typeof(int))).Message);
			// An int overflow gives the same error as malformed text.
			Assert.Equal(CustomObjectConverter.STR_ERR_INT, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("9999999999", typeof(int))).Message);
			// The float and double error is the literal text STR_ERR_FLOAT, not a constant.
			Assert.Equal("STR_ERR_FLOAT", Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("1,2,x", typeof(float))).Message);
			Assert.Equal("STR_ERR_FLOAT", Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("1,2,x", typeof(double))).Message);
			Assert.Equal(CustomObjectConverter.STR_ERR_ENUM, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("gsm", typeof(NetworkType))).Message);
			// GSM's value is 5 (UNKNOWN is 0), yet the numeric text is rejected: only exact,
			// case-matching names pass.
			Assert.Equal(CustomObjectConverter.STR_ERR_ENUM, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("5", typeof(NetworkType))).Message);
		}

		[Fact]
		public void GetDisplayPropertiesTranslatesMembersAndDropsThoseWithoutText()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			GUIFuncLib.GetDisplayProperties(dtSettings);
			// Only rows whose member name has a language text stay; the expected text is read from
			// LanguageHandler rather than fixed here.
			Assert.Single(dtSettings.Rows);
			Assert.Equal("Cancel", dtSettings.Rows[0]["Property"]);
			Assert.Equal(LanguageHandler.Instance.getString(Common.Cancel), dtSettings.Rows[0]["Display"]);
		}
	}
}
