/*
 * Maps an XML import document with root saxsvs onto classes for XmlSerializer: Dienststelle,
 * Personal, Schuelerindex and Klassenliste, down to each Klasse with its Schuelerzuordnungen and
 * each Schueler with its Sorgeberechtigte. Person and Klasse extend WerteObject, whose wert
 * elements each carry a feld key and a text value. getWertForKey finds a value by that key, and
 * the derived getters build names, logins and flags from it. Schuelerzuordnung parses its von and
 * bis attributes to decide whether an assignment is current.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElteDex.Model
{
    [XmlRoot("saxsvs")]
    public class ImportObject
    {
        [XmlElement("dienststelle")]
        public Dienststelle Dienststelle { get; set; }

        [XmlElement("personal")]
        public Personal Personal { get; set; }

        [XmlElement("schuelerindex")]
        public Schuelerindex Schuelerindex { get; set; }

        [XmlElement("klassen")]
        public Klassenliste Klassenliste { get; set; }
    }

    public class Dienststelle
    {
        /// <summary>
        /// Each wert element sits directly under dienststelle, since XmlElement on a list maps
        /// repeated elements without a wrapper element.
        /// </summary>
        [XmlElement("wert")]
        public List<Wert> Werte { get; set; }
    }

    public class Personal
    {
        [XmlElement("person")]
        public List<Person> Persons { get; set; }
    }

    public class Schuelerindex
    {
        [XmlElement("schueler")]
        public List<Schueler> Schueler { get; set; }
    }

    public class SorgeberechtigteListe
    {
        [XmlElement("sorgeberechtigter")]
        public List<Sorgeberechtigter> Sorgeberechtigte { get; set; }
    }

    public class Klassenliste
    {
        [XmlElement("klasse")]
        public List<Klasse> Klassen { get; set; }
    }

    public class Klasse : WerteObject
    {
        [XmlElement("schuelerzuordnungen")]
        public Schuelerzuordnungen Schuelerzuordnungen { get; set; }

        /// <summary>
        /// Example: Bezeichnung 5A with an empty Schuljahr gives klasse-5A, and with Schuljahr
        /// ab/cd gives klasse-5A-ab-cd; the result is lowercased and then passed through
        /// emailString and createUsername.
        /// </summary>
        public string getLogin()
        {
            string bezeichnung = getBezeichnung();
            string schuljahr = getSchuljahr();
            // getSchuljahr falls back to an empty string, so only a missing Bezeichnung or a null
            // value yields no login.
            if (bezeichnung != null && schuljahr != null)
            {
                string login = "klasse-" + bezeichnung;
                // The dash is added only when a Schuljahr follows, so no trailing dash remains.
                if (!schuljahr.Equals(""))
                    login += "-";
                login += schuljahr.Replace('/', '-');
                login = CourseletEditor.Utils.Utilities.createUsername(CourseletEditor.Utils.Utilities.emailString(login.ToLower()));
                return login;
            }
            return null;
        }

        public String getKlassenlehrer()
        {
            // Returns the person-id attribute of that wert, not its text value.
            Wert w = getWertForKey("400-015");
            if (w != null)
                return w.PersonId;
            return null;
        }

        public String getSchuljahr()
        {
            Wert w = getWertForKey("400-003");
            if (w != null)
                return w.Value;
            return "";
        }

        public string getBezeichnung()
        {
            Wert w = getWertForKey("400-012");
            if (w != null)
                return w.Value;
            return null;
        }
    }

    public class Schuelerzuordnungen
    {
        [XmlElement("schuelerzuordnung")]
        public List<Schuelerzuordnung> Schuelerzuordnung { get; set; }
    }

    public class Schuelerzuordnung
    {
        [XmlAttribute("id")]
        public String Id { get; set; }

        [XmlAttribute("von")]
        public String Von { get; set; }

        [XmlAttribute("bis")]
        public String Bis { get; set; }


        public DateTime dateFrom()
        {
            // DateTime.Parse reads the attribute with the current culture and throws if it is null
            // or unparsable.
            return DateTime.Parse(Von);
        }

        public DateTime dateUntil()
        {
            return DateTime.Parse(Bis);
        }

        public bool isCurrent()
        {
            DateTime now = DateTime.Now;

            // Both bounds count as current; an end date without a time counts for the whole day.
            if (DateTime.Compare(dateFrom(), now) <= 0 && DateTime.Compare(dateUntil(), now.Date) >= 0)
            {
                return true;
            }

            return false;
        }
    }

    public class Schueler : Person
    {
        [XmlAttribute("archiv")]
        public String Archiv { get; set; }

        [XmlElement("sorgeberechtigte")]
        public SorgeberechtigteListe Sorgeberechtigte { get; set; }
    }

    public class Sorgeberechtigter : Person
    {
        /// <summary>
        /// True only when the wert exists and its text is exactly 1; any other value, such as 0 or
        /// empty, returns false.
        /// </summary>
        public bool isBerechtigt()
        {
            Wert w = getWertForKey("520-009");
            return w != null && w.Value != null && w.Value.Equals("1");
        }
    }

    public class Person : WerteObject
    {
        /// <summary>
        /// Tries three keys in order and returns the first present wert's value, even if that value
        /// is null; getVorname follows the same pattern.
        /// </summary>
        public string getName()
        {
            Wert name = getWertForKey("200-014");
            if (name != null)
                return name.Value;

            name = getWertForKey("500-009");
            if (name != null)
                return name.Value;

            name = getWertForKey("520-014");
            if (name != null)
                return name.Value;

            return null;
        }

        public string getVorname()
        {
            Wert vorname = getWertForKey("200-016");
            if (vorname != null)
                return vorname.Value;

            vorname = getWertForKey("500-003");
            if (vorname != null)
                return vorname.Value;

            vorname = getWertForKey("520-013");
            if (vorname != null)
                return vorname.Value;

            return null;
        }

        /// <summary>
        /// Example: Vorname Ab and name Cd give ab.cd after emailString; with only one part present
        /// no dot is added, and with neither the login is empty rather than null.
        /// </summary>
        public string getLogin()
        {
            string vorname = getVorname();
            string name = getName();
            string login = "";
            if (vorname != null) {
                login += CourseletEditor.Utils.Utilities.emailString(vorname.ToLower());
                if (name != null)
                    login += ".";
                
            }

            if (name != null)
                login += CourseletEditor.Utils.Utilities.emailString(name.ToLower());
            
            return login;
        }
    }

    public class Wert
    {
        [XmlAttribute("feld")]
        public string Feld { get; set; }

        [XmlAttribute("schluessel")]
        public string Schluessel { get; set; }

        [XmlAttribute("extern-id")]
        public string ExternId { get; set; }

        [XmlAttribute("person-id")]
        public string PersonId { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    public class WerteObject
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("wert")]
        public List<Wert> Werte { get; set; }

        /// <summary>
        /// Returns the first wert whose feld equals the key; later duplicates are ignored.
        /// </summary>
        public Wert getWertForKey(string key)
        {
            foreach(Wert w in Werte)
            {
                if (w.Feld.Equals(key))
                    return w;
            }
            return null;
        }
    }
}
