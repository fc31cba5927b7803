using System.Net.Mail;
using System.Xml.Serialization;


namespace MelleVik {
}
