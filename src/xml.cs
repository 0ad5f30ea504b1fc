/*
 * Maps an XML document with root element saxsvs, in no namespace, onto plain classes that
 * XmlSerializer reads and writes; the classes hold data only and have no logic. The root holds one
 * dienststelle element, four wrapper elements that list person, schueler, klasse and unterricht
 * children, and four attributes. The nested classes carry repeated wert elements, each keeping its
 * XML attributes in properties and its text content in Value. Some value-type attributes have a
 * bool companion ending in Specified, which XmlSerializer sets when reading and checks before
 * writing. Nothing is checked beyond what the numeric and date types force during parsing.
 */
using System;
using System.Xml.Serialization;


[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class saxsvs {
    
    /// <summary>
    /// Written as one child element named dienststelle, because the property has no XML attribute
    /// and so defaults to an element named after itself. A null value leaves the element out on
    /// writing.
    /// </summary>
    private saxsvsDienststelle dienststelleField;
    
    private saxsvsPerson[] personalField;
    
    private saxsvsSchueler[] schuelerindexField;
    
    private saxsvsKlasse[] klassenField;
    
    private saxsvsUnterricht[] unterrichtungenField;
    
    private string versionField;
    
    private System.DateTime datumField;
    
    private uint dienststelle1Field;
    
    private string schuljahrField;
    
    public saxsvsDienststelle dienststelle {
        get {
            return this.dienststelleField;
        }
        set {
            this.dienststelleField = value;
        }
    }
    
    /// <summary>
    /// XmlArrayItem turns the array into a wrapper element named personal, with one person element
    /// per entry. A null array writes no wrapper, while an empty array writes an empty one. Because
    /// IsNullable is false, entries are never written with xsi:nil.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("person", IsNullable=false)]
    public saxsvsPerson[] personal {
        get {
            return this.personalField;
        }
        set {
            this.personalField = value;
        }
    }
    
    /// <summary>
    /// Uses the same wrapper pattern as personal: a schuelerindex element that holds one schueler
    /// element per entry, in array order.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("schueler", IsNullable=false)]
    public saxsvsSchueler[] schuelerindex {
        get {
            return this.schuelerindexField;
        }
        set {
            this.schuelerindexField = value;
        }
    }
    
    /// <summary>
    /// Uses the same wrapper pattern: a klassen element that holds klasse children.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("klasse", IsNullable=false)]
    public saxsvsKlasse[] klassen {
        get {
            return this.klassenField;
        }
        set {
            this.klassenField = value;
        }
    }
    
    /// <summary>
    /// Uses the same wrapper pattern: an unterrichtungen element that holds unterricht children.
    /// Each child's class has its own nested arrays and wert items.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("unterricht", IsNullable=false)]
    public saxsvsUnterricht[] unterrichtungen {
        get {
            return this.unterrichtungenField;
        }
        set {
            this.unterrichtungenField = value;
        }
    }
    
    /// <summary>
    /// A plain string attribute on the root element. If it is null, the attribute is omitted on
    /// writing, and an absent attribute reads back as null.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <summary>
    /// Read and written in xs:dateTime form. It has no Specified companion, so it is always
    /// written, and an unset value appears as DateTime.MinValue, that is 0001-01-01T00:00:00. Text
    /// that is not a valid dateTime makes deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.DateTime datum {
        get {
            return this.datumField;
        }
        set {
            this.datumField = value;
        }
    }
    
    /// <summary>
    /// Becomes an XML attribute literally named dienststelle1, separate from the dienststelle child
    /// element. As a uint it is always written, as 0 when unset. A negative or non-numeric value in
    /// the input makes deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public uint dienststelle1 {
        get {
            return this.dienststelle1Field;
        }
        set {
            this.dienststelle1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schuljahr {
        get {
            return this.schuljahrField;
        }
        set {
            this.schuljahrField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsDienststelle {
    
    private saxsvsDienststelleWert[] wertField;
    
    /// <summary>
    /// The wert items inside the kooperierend wrapper element.
    /// </summary>
    private saxsvsDienststelleKooperierendWert[] kooperierendField;
    
    /// <summary>
    /// This array has no wrapper. Each wert element directly under dienststelle becomes one entry,
    /// in document order.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("wert")]
    public saxsvsDienststelleWert[] wert {
        get {
            return this.wertField;
        }
        set {
            this.wertField = value;
        }
    }
    
    /// <summary>
    /// Unlike wert above, these items sit inside a kooperierend wrapper. Both arrays use the
    /// element name wert, so only the wrapper decides which class an element is read into.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("wert", typeof(saxsvsDienststelleKooperierendWert), IsNullable=false)]
    public saxsvsDienststelleKooperierendWert[] kooperierend {
        get {
            return this.kooperierendField;
        }
        set {
            this.kooperierendField = value;
        }
    }
}


[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsPersonWert {
    
    private string schluesselField;
    
    private byte externidField;
    
    private bool externidFieldSpecified;
    
    private string feldField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schluessel {
        get {
            return this.schluesselField;
        }
        set {
            this.schluesselField = value;
        }
    }
    
    /// <summary>
    /// Parsed as a byte, so only 0 to 255 fit. For example, extern-id="300" overflows and
    /// deserialization throws, whereas the schueler classes take the same text as a ushort.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public byte externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// XmlSerializer sets this to true when extern-id is present in the input, and writes the
    /// attribute only while it is true. Setting externid alone therefore does not emit it. This
    /// flag is the only way to tell an explicit 0 from an absent attribute, because both leave
    /// externid at 0.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool externidSpecified {
        get {
            return this.externidFieldSpecified;
        }
        set {
            this.externidFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string feld {
        get {
            return this.feldField;
        }
        set {
            this.feldField = value;
        }
    }
    
    /// <summary>
    /// Holds the element's text content. For example, &lt;wert feld="a"&gt;xyz&lt;/wert&gt; reads
    /// as feld "a" and Value "xyz".
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchueler {
    
    private saxsvsSchuelerWert[] wertField;
    
    private saxsvsSchuelerZusammenstellung[] zusammenstellungField;
    
    private saxsvsSchuelerGruppierung gruppierungField;
    
    private saxsvsSchuelerSorgeberechtigterWert[][] sorgeberechtigteField;
    
    private string idField;
    
    private string archivField;
    
    private ushort externidField;
    
    private bool externidFieldSpecified;
    
    /// <summary>
    /// Like dienststelle's wert, these are unwrapped wert elements directly under schueler, one
    /// entry per element in document order.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("wert")]
    public saxsvsSchuelerWert[] wert {
        get {
            return this.wertField;
        }
        set {
            this.wertField = value;
        }
    }
    
    /// <summary>
    /// Unwrapped repeated zusammenstellung elements directly under schueler, with no container
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("zusammenstellung")]
    public saxsvsSchuelerZusammenstellung[] zusammenstellung {
        get {
            return this.zusammenstellungField;
        }
        set {
            this.zusammenstellungField = value;
        }
    }
    
    /// <summary>
    /// A single optional gruppierung child element. Null omits it on writing.
    /// </summary>
    public saxsvsSchuelerGruppierung gruppierung {
        get {
            return this.gruppierungField;
        }
        set {
            this.gruppierungField = value;
        }
    }
    
    /// <summary>
    /// The two XmlArrayItem attributes cover two nesting levels: level 0 names each outer entry
    /// sorgeberechtigter, and level 1 names each inner entry wert. So
    /// &lt;sorgeberechtigte&gt;&lt;sorgeberechtigter&gt;&lt;wert/&gt;&lt;wert/&gt;&lt;/sorgeberechtigter&gt;&lt;/sorgeberechtigte&gt;
    /// yields an outer array with one inner array of two items. Each inner array groups the wert
    /// items of one sorgeberechtigter element.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("sorgeberechtigter", IsNullable=false)]
    [System.Xml.Serialization.XmlArrayItemAttribute("wert", IsNullable=false, NestingLevel=1)]
    public saxsvsSchuelerSorgeberechtigterWert[][] sorgeberechtigte {
        get {
            return this.sorgeberechtigteField;
        }
        set {
            this.sorgeberechtigteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string archiv {
        get {
            return this.archivField;
        }
        set {
            this.archivField = value;
        }
    }
    
    /// <summary>
    /// Parsed as a ushort, so 0 to 65535 fit. For example, extern-id="70000" makes deserialization
    /// throw.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public ushort externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// Works the same way as externidSpecified in the person wert class: it is true only when
    /// extern-id was read, and the attribute is written only while it is true.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool externidSpecified {
        get {
            return this.externidFieldSpecified;
        }
        set {
            this.externidFieldSpecified = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchuelerWert {
    
    private string feldField;
    
    private string schluesselField;
    
    private ushort externidField;
    
    private bool externidFieldSpecified;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string feld {
        get {
            return this.feldField;
        }
        set {
            this.feldField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schluessel {
        get {
            return this.schluesselField;
        }
        set {
            this.schluesselField = value;
        }
    }
    
    /// <summary>
    /// extern-id on a schueler wert is also a ushort, with the same range and the same Specified
    /// pairing as on schueler itself.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public ushort externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// Must be set to true alongside externid for the attribute to appear in the output.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool externidSpecified {
        get {
            return this.externidFieldSpecified;
        }
        set {
            this.externidFieldSpecified = value;
        }
    }
    
    /// <summary>
    /// Holds the text content of this wert element, next to its attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchuelerZusammenstellungGruppierungWert {
    
    private string feldField;
    
    private string schluesselField;
    
    private string externidField;
    
    private string klasseidField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string feld {
        get {
            return this.feldField;
        }
        set {
            this.feldField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schluessel {
        get {
            return this.schluesselField;
        }
        set {
            this.schluesselField = value;
        }
    }
    
    /// <summary>
    /// Here extern-id is a plain string, so any text is accepted, null simply omits the attribute,
    /// and no Specified flag is needed.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public string externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// A string attribute named klasse-id. It is taken as written, with no numeric parsing.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("klasse-id")]
    public string klasseid {
        get {
            return this.klasseidField;
        }
        set {
            this.klasseidField = value;
        }
    }
    
    /// <summary>
    /// Holds the element's text content.
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchuelerSorgeberechtigterWert {
    
    private string feldField;
    
    private string schluesselField;
    
    private string externidField;
    
    private ulong gemeindeschluesselField;
    
    private bool gemeindeschluesselFieldSpecified;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string feld {
        get {
            return this.feldField;
        }
        set {
            this.feldField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schluessel {
        get {
            return this.schluesselField;
        }
        set {
            this.schluesselField = value;
        }
    }
    
    /// <summary>
    /// A string attribute, unlike the numeric extern-id in the person and schueler classes.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public string externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// Parsed as a ulong, so values up to 18446744073709551615 fit, but a minus sign or letters
    /// make deserialization fail. Leading zeros are not kept on a round trip: 01234 is read as 1234
    /// and written back as 1234.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ulong gemeindeschluessel {
        get {
            return this.gemeindeschluesselField;
        }
        set {
            this.gemeindeschluesselField = value;
        }
    }
    
    /// <summary>
    /// It is true only when gemeindeschluessel was present in the input. The attribute is written
    /// only while it is true, so 0 and absent stay distinct.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool gemeindeschluesselSpecified {
        get {
            return this.gemeindeschluesselFieldSpecified;
        }
        set {
            this.gemeindeschluesselFieldSpecified = value;
        }
    }
    
    /// <summary>
    /// Holds the text content of a wert inside a sorgeberechtigter.
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsUnterricht {
    
    private saxsvsUnterrichtKlassenzuordnung[] klassenzuordnungenField;
    
    private saxsvsUnterrichtSchuelerzuordnung[] schuelerzuordnungenField;
    
    private saxsvsUnterrichtWert[] wertField;
    
    private string idField;
    
    /// <summary>
    /// A wrapper element named klassenzuordnungen, holding klassenzuordnung children. On writing,
    /// XmlSerializer emits the child elements in the order the properties are declared:
    /// klassenzuordnungen, then schuelerzuordnungen, then wert.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("klassenzuordnung", IsNullable=false)]
    public saxsvsUnterrichtKlassenzuordnung[] klassenzuordnungen {
        get {
            return this.klassenzuordnungenField;
        }
        set {
            this.klassenzuordnungenField = value;
        }
    }
    
    /// <summary>
    /// A wrapper element named schuelerzuordnungen, holding schuelerzuordnung children. Null omits
    /// the wrapper on writing.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("schuelerzuordnung", IsNullable=false)]
    public saxsvsUnterrichtSchuelerzuordnung[] schuelerzuordnungen {
        get {
            return this.schuelerzuordnungenField;
        }
        set {
            this.schuelerzuordnungenField = value;
        }
    }
    
    /// <summary>
    /// Unwrapped wert elements directly under unterricht. Their attributes are person-id and
    /// zugehoerig rather than klasse-id.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("wert")]
    public saxsvsUnterrichtWert[] wert {
        get {
            return this.wertField;
        }
        set {
            this.wertField = value;
        }
    }
    
    /// <summary>
    /// The id attribute of the unterricht element. Null omits it on writing.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsUnterrichtWert {
    
    private string feldField;
    
    private string schluesselField;
    
    private string externidField;
    
    private string personidField;
    
    private string zugehoerigField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string feld {
        get {
            return this.feldField;
        }
        set {
            this.feldField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string schluessel {
        get {
            return this.schluesselField;
        }
        set {
            this.schluesselField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute("extern-id")]
    public string externid {
        get {
            return this.externidField;
        }
        set {
            this.externidField = value;
        }
    }
    
    /// <summary>
    /// A string attribute named person-id, kept as text with no numeric parsing.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("person-id")]
    public string personid {
        get {
            return this.personidField;
        }
        set {
            this.personidField = value;
        }
    }
    
    /// <summary>
    /// A string attribute. Null omits it on writing.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string zugehoerig {
        get {
            return this.zugehoerigField;
        }
        set {
            this.zugehoerigField = value;
        }
    }
    
    /// <summary>
    /// Holds the text content of this unterricht wert element.
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsPerson {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsKlasse {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsDienststelleWert {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsDienststelleKooperierendWert {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchuelerZusammenstellung {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsSchuelerGruppierung {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsUnterrichtKlassenzuordnung {
}

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class saxsvsUnterrichtSchuelerzuordnung {
}
