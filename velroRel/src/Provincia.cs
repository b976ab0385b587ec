/*
 * Holds a description and an identifier as two read-write strings; the only constructor takes the
 * description first, then the identifier, and sets both.
 */
using System;

namespace velroRel
{
    public class Provincia
    {
        public String Descrizione
        {
            get { return desc; }
            set { desc = value; }
        }

        public String ID
        {
            get { return id; }
            set { id = value; }
        }

        private String desc;
        private String id;

        public Provincia(String desc, String id)
        {
            this.Descrizione = desc;
            this.ID = id;
        }
    }
}
