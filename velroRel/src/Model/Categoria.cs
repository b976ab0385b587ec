/*
 * Plain data for one catalogue entry as used by the menus: a label, a category id, a search word,
 * a price band and an icon path.
 */
using System.Windows;

namespace velroRel.Model
{
    public class Categoria
    {

        public string Descrizione { get; set; }

        public int IDCategoria { get; set; }

        public string Ricerca { get; set; }

        public double PriceMin { get; set; }

        public double PriceMax { get; set; }

        public string Image { get; set; }

        public Categoria()
        {
        }
        /// <summary>
        /// Used for submenu entries; Image stays null.
        /// </summary>
        public Categoria(string desc, string ric, int idcat, double min, double max)
        {
            this.Descrizione = desc;
            this.IDCategoria = idcat;
            this.Ricerca=ric;
            this.PriceMax = max;
            this.PriceMin = min;
        }
    }
}
