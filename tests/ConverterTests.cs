using System;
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

		public class Settings
		{
			public int Count;
			public string Cancel = "";
			public NetworkType Network;
			private Inner m_objChild = new Inner();
			public Inner Child { get { return m_objChild; } }
			public bool Flag { get; set; }
		}

		private static Settings Sample()
		{
			Settings objSample = new Settings();
			objSample.Count = 7;
			objSample.Cancel = "stop";
			objSample.Network = NetworkType.WLAN;
			objSample.Child.Text = "inside";
			objSample.Flag = true;
			return objSample;
		}

		[Fact]
		public void ObjectToDataTableListsMembersWithTheirLevels()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			string strRows = "";
			foreach (DataRow drRow in dtSettings.Rows)
				strRows += drRow["Level"] + " " + drRow["Property"] + "=" + drRow["Value"] + "; ";
			Assert.Equal("0 Count=7; 0 Cancel=stop; 0 Network=WLAN; 0 Child=; 1 Text=inside; 0 Flag=True; ", strRows);
			Assert.Equal(typeof(NetworkType).AssemblyQualifiedName, dtSettings.Rows[2]["DataType"]);
		}

		[Fact]
		public void DataTableToObjectRebuildsTheObjectAfterANestedMember()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			dtSettings.Rows[0]["Value"] = "12";
			dtSettings.Rows[4]["Value"] = "changed";
			Settings objBack = (Settings)CustomObjectConverter.DataTableToObject(typeof(Settings), dtSettings);
			Assert.Equal(12, objBack.Count);
			Assert.Equal("stop", objBack.Cancel);
			Assert.Equal(NetworkType.WLAN, objBack.Network);
			Assert.Equal("changed", objBack.Child.Text);
			// Flag comes after the nested member, at the level the nested member left.
			Assert.True(objBack.Flag);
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
			Assert.Equal(CustomObjectConverter.STR_ERR_INT, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("9999999999", typeof(int))).Message);
			Assert.Equal(CustomObjectConverter.STR_ERR_ENUM, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("gsm", typeof(NetworkType))).Message);
			Assert.Equal(CustomObjectConverter.STR_ERR_ENUM, Assert.Throws<ApplicationException>(() => CustomObjectConverter.isValidValue("5", typeof(NetworkType))).Message);
		}

		[Fact]
		public void GetDisplayPropertiesTranslatesMembersAndDropsThoseWithoutText()
		{
			DataTable dtSettings = CustomObjectConverter.ObjectToDataTable("Settings", Sample());
			GUIFuncLib.GetDisplayProperties(dtSettings);
			Assert.Single(dtSettings.Rows);
			Assert.Equal("Cancel", dtSettings.Rows[0]["Property"]);
			Assert.Equal(LanguageHandler.Instance.getString(Common.Cancel), dtSettings.Rows[0]["Display"]);
		}
	}
}
