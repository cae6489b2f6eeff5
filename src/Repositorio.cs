/*
 * Wraps a LiteDB database opened at the path held in Aplicativo.LocalLiteDB to look up, insert and
 * update Cidades records. That path must be set before construction, and disposing closes the
 * database.
 */
using ElraTra.Classes;
using ElraTra.Models;
using LiteDB;

namespace ElraTra
{
    public class Repositorio : System.IDisposable
    {
        private LiteDatabase db;

        public Repositorio()
        {
            db = new LiteDatabase(Aplicativo.LocalLiteDB);
        }

        public void Dispose()
        {
            db.Dispose();
            System.GC.SuppressFinalize(this);
        }

        public Cidades FindOne()
        {
            // Only the record with Id 1 is sought; the result is null when none exists.
            return db.GetCollection<Cidades>().FindOne(m => m.Id == 1);
        }

        public void Insert(Cidades value)
        {
            db.GetCollection<Cidades>().Insert(value);
        }

        public void Update(Cidades value)
        {
            db.GetCollection<Cidades>().Update(value);
        }
    }
}
