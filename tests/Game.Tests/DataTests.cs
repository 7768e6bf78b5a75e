using System;
using System.IO;
using System.Xml;
using Jalbevo;
using UnityEngine;
using Xunit;

public class DataTests : IDisposable
{
    /// <summary>
    /// The tests load tables of their own; the shipped ones come back for the tests after them.
    /// </summary>
    public void Dispose()
    {
        Resources.Folder = Path.Combine(GameRun.Root, "001_CompleteProject", "Resources");
        XmlData.ReadXmlData(name => new XmlTextReader(new StringReader(Resources.Load<TextAsset>("setting/" + name).text)));
    }

    static XmlTextReader Xml(string rows) { return new XmlTextReader(new StringReader("<root>" + rows + "</root>")); }

    [Fact]
    public void TableIsKeyedByIdWithTextPerLanguage()
    {
        XmlData<_STAGE_>.Reader(Xml(
            "<stage id='12' name_eng='Forest' name_jap='Mori' mode='2' param='4,5' terrain='3'/>" +
            "<stage id='0' name_eng='dropped'/>" +
            "<stage id='5' name_cht='Only' mode='4'/>"));
        Assert.Equal(2, XmlData<_STAGE_>.Count);
        var forest = XmlData<_STAGE_>.GetData(12);
        Assert.Equal("Forest", forest.name[SystemLanguage.English]);
        Assert.Equal("Mori", forest.name[SystemLanguage.Japanese]);
        Assert.Equal("Forest", forest.name[SystemLanguage.Thai]);
        Assert.Equal(B2C_CreateBattle.Mode.Single, forest.m_Mode);
        Assert.Equal(new[] { 4, 5 }, forest.m_Param);
        Assert.Equal(3u, forest.m_Terrain);
        Assert.Equal(string.Empty, XmlData<_STAGE_>.GetData(5).name[SystemLanguage.English]);
        Assert.Null(XmlData<_STAGE_>.GetData(0));
    }

    /// <summary>
    /// The tables the create-role check reads: the three characters on offer (302-304), the
    /// starting boss (301), a country and a filtered word.
    /// </summary>
    static void LoadRoleTables()
    {
        XmlData<_VALUE_>.Reader(Xml("<v id='301' value='900'/><v id='302' value='1'/><v id='303' value='2'/><v id='304' value='3'/>"));
        XmlData<_CHARACTER_>.Reader(Xml("<c id='1'/><c id='2'/><c id='3'/><c id='900' boss='1'/>"));
        XmlData<_COUNTRY_>.Reader(Xml("<c id='40' flag='tw' name_eng='Taiwan'/>"));
        XmlData<_FILTERDATA_>.Reader(Xml("<f id='1' text='darn'/>"));
        XmlData<_RESERVEDDATA_>.Reader(Xml("<r id='1' text='admin'/>"));
    }

    static RESULT CreateRole(string name, uint charXid = 2, uint countryXid = 40)
    {
        return CheckActionTask.Check(new C2M_CreateRole { version = ALL_DEFINE.PROJECT_VERSION, name = name, charXid = charXid, countryXid = countryXid });
    }

    [Fact]
    public void CreateRoleCheck()
    {
        LoadRoleTables();
        Assert.Equal(RESULT.OK, CreateRole("Player1"));
        Assert.Equal(RESULT.OK, CreateRole("ABCDEFGHIJKLMNOP"));
        Assert.Equal(RESULT.NAME_IS_NULL, CreateRole(""));
        Assert.Equal(RESULT.NAME_TOO_LONG, CreateRole("ABCDEFGHIJKLMNOPQ"));
        Assert.Equal(RESULT.NAME_TOO_LONG, CreateRole("名前名前名前名前名"));
        Assert.Equal(RESULT.FILTER_WORD, CreateRole("xDaRnx"));
        Assert.Equal(RESULT.RESERVED_WORD, CreateRole("Admin"));
        Assert.Equal(RESULT.WRAP_WORD, CreateRole("a\nb"));
        Assert.Equal(RESULT.SPECIAL_WORD, CreateRole("a,b"));
        Assert.Equal(RESULT.DATA_ERROR, CreateRole("Player1", charXid: 900));
        Assert.Equal(RESULT.DATA_ERROR, CreateRole("Player1", countryXid: 41));
        Assert.Equal(RESULT.PROJECT_VERSION_WRONG, CheckActionTask.Check(new C2M_CreateRole { version = "0.9", name = "Player1", charXid = 2, countryXid = 40 }));
    }
}
