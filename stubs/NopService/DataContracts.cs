// Stand-in for the shop's web service (not the real server): the wire types, same contract names as the app's.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NopServiceStub
{
    static class Wire
    {
        public const string Ns = "http://schemas.datacontract.org/2004/07/NopService";
    }

    [DataContract(Name = "Prodotti", Namespace = Wire.Ns)]
    public class Prodotti
    {
        [DataMember] public List<products> products { get; set; }
    }

    [DataContract(Name = "products", Namespace = Wire.Ns)]
    public class products
    {
        [DataMember] public string id { get; set; }
        [DataMember] public double price { get; set; }
        [DataMember] public Imgs imgs { get; set; }
    }

    [DataContract(Name = "Imgs", Namespace = Wire.Ns)]
    public class Imgs
    {
        [DataMember] public string thumb { get; set; }
    }

    [DataContract(Name = "productscart", Namespace = Wire.Ns)]
    public class productscart
    {
        [DataMember] public int idcustomer { get; set; }
        [DataMember] public int qty { get; set; }
        [DataMember] public int prodid { get; set; }
        [DataMember] public string pag { get; set; }
        [DataMember] public string tel { get; set; }
        [DataMember] public string user { get; set; }
        [DataMember] public string pwd { get; set; }
    }

    [DataContract(Name = "confirmorderesponse", Namespace = Wire.Ns)]
    public class confirmorderesponse
    {
        [DataMember] public int esito { get; set; }
        [DataMember] public int idordine { get; set; }
        [DataMember] public string message { get; set; }
    }

    [DataContract(Name = "EsitoRegistrazione", Namespace = Wire.Ns)]
    public class EsitoRegistrazione
    {
        [DataMember] public int esito { get; set; }
        [DataMember] public int iduser { get; set; }
        [DataMember] public string message { get; set; }
    }
}
