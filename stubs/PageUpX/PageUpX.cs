// Stand-in for the PageUpX library (not served by any registry here), with the members the app calls:
// an entity marker, a logger contract, and simple repositories that store and query rows in one
// SQLite file of the app's data folder through sqlite-net.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PageUpX.Core.Entities;
using PageUpX.Core.Log;
using PageUpX.DataAccess.DataAccessor;
using PageUpX.DataAccess.FileLocator;
using PageUpX.DataAccess.SQLite.Connection;
using SQLite;

namespace PageUpX.Core.Entities
{
    public interface IPuxEntity
    {
        long Id { get; set; }
    }
}

namespace PageUpX.Core.Log
{
    public interface IPuxLogger
    {
        void Debug(string info = null, Exception ex = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters);
        void Error(string info = null, Exception ex = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters);
        void Info(string info = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters);
    }
}

namespace PageUpX.DataAccess.FileLocator
{
    public class SQLiteDbFileLocator
    {
        public SQLiteDbFileLocator(string dbFileName)
        {
            DbFileName = dbFileName;
        }

        public string DbFileName { get; }

        public string GetDbPath() => Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, DbFileName);
    }
}

namespace PageUpX.DataAccess.SQLite.Connection
{
    public class SQLiteCipherKeySetter
    {
        public SQLiteCipherKeySetter(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}

namespace PageUpX.DataAccess.DataAccessor
{
    public interface IPuxSimpleDataAccessor<TEntity> where TEntity : IPuxEntity
    {
        Task<IEnumerable<TEntity>> GetItemsAsync(Expression<Func<TEntity, bool>> predicate = null);
        Task<bool> InsertOrReplaceItemsAsync(IEnumerable<TEntity> items);
        Task InsertItemAsync(TEntity item);
        Task DropAsync();
    }
}

namespace PageUpX.DataAccess.SQLite
{
    public class PuxSimpleDataAccessorSQLite<TEntity> : IPuxSimpleDataAccessor<TEntity> where TEntity : IPuxEntity
    {
        private readonly IPuxLogger _logger;
        private readonly SQLiteDbFileLocator _fileLocator;
        private readonly SQLiteCipherKeySetter _keySetter;

        public PuxSimpleDataAccessorSQLite(IPuxLogger logger, SQLiteDbFileLocator fileLocator, SQLiteCipherKeySetter keySetter)
        {
            _logger = logger;
            _fileLocator = fileLocator;
            _keySetter = keySetter;
        }

        private T Run<T>(Func<SQLiteConnection, TableMapping, T> work)
        {
            using (var connection = new SQLiteConnection(new SQLiteConnectionString(_fileLocator.GetDbPath(), true, _keySetter?.Key)))
            {
                connection.CreateTable(typeof(TEntity));
                return work(connection, connection.GetMapping(typeof(TEntity)));
            }
        }

        public Task<IEnumerable<TEntity>> GetItemsAsync(Expression<Func<TEntity, bool>> predicate = null)
        {
            return Task.Run(() => Run((connection, map) =>
            {
                var rows = connection.Query(map, $"select * from \"{map.TableName}\"").Cast<TEntity>();
                return predicate == null ? rows.ToList().AsEnumerable() : rows.Where(predicate.Compile()).ToList();
            }));
        }

        public Task<bool> InsertOrReplaceItemsAsync(IEnumerable<TEntity> items)
        {
            return Task.Run(() => Run((connection, map) =>
            {
                connection.RunInTransaction(() =>
                {
                    foreach (var item in items)
                        connection.InsertOrReplace(item, typeof(TEntity));
                });
                return true;
            }));
        }

        public Task InsertItemAsync(TEntity item)
        {
            return Task.Run(() => Run((connection, map) => connection.Insert(item, typeof(TEntity))));
        }

        public Task DropAsync()
        {
            return Task.Run(() => Run((connection, map) => connection.DropTable(map)));
        }
    }
}

namespace PageUpX.DataAccess.Repository
{
    public class PuxSimpleRepositoryBase<TEntity> where TEntity : IPuxEntity
    {
        private readonly IPuxSimpleDataAccessor<TEntity> _dataAccessor;

        public PuxSimpleRepositoryBase(IPuxSimpleDataAccessor<TEntity> dataAccessor)
        {
            _dataAccessor = dataAccessor;
        }

        public Task<IEnumerable<TEntity>> GetItemsAsync(Expression<Func<TEntity, bool>> predicate = null) => _dataAccessor.GetItemsAsync(predicate);

        public Task<bool> InsertOrReplaceItemsAsync(IEnumerable<TEntity> items) => _dataAccessor.InsertOrReplaceItemsAsync(items);

        public Task InsertItemAsync(TEntity item) => _dataAccessor.InsertItemAsync(item);

        public Task DropAsync() => _dataAccessor.DropAsync();
    }
}
