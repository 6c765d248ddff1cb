/*
 * Builds each repository on its own new SQLite data accessor. All accessors share one logger, one
 * database file locator and one cipher key setter, created when the factory is constructed. Every
 * Get call returns fresh objects, so two repositories of the same type hold separate accessors
 * onto the same file.
 */
using IxraTia.Sante.Models;
using IxraTia.Sante.Services.Interfaces;
using PageUpX.DataAccess.FileLocator;
using PageUpX.DataAccess.SQLite;
using PageUpX.DataAccess.SQLite.Connection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.Repositories
{
	public class RepositoryFactory
	{
		#region Attributes

		private readonly ILoggerService _loggerService;
		private readonly SQLiteDbFileLocator _sqliteDbFileLocator;
		private readonly SQLiteCipherKeySetter _sQLiteCipherKeySetter;

		#endregion

		#region Constructors and Destructors

		public RepositoryFactory()
		{
			// Resolved only once, here, so ILoggerService must be registered with
			// DependencyService before the factory is constructed.
			_loggerService = DependencyService.Get<ILoggerService>();
			// The file name embeds the app version string, so each installed version reads and
			// writes its own database file rather than one left by another version.
			_sqliteDbFileLocator = new SQLiteDbFileLocator($"sante_{AppInfo.VersionString}.db3");
			_sQLiteCipherKeySetter = new SQLiteCipherKeySetter("<SQLITE_CIPHER_KEY>");
		}

		#endregion

		#region Methods
		
		public CountryRepository GetCountryRepository() {
			return new CountryRepository(new PuxSimpleDataAccessorSQLite<Country>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}
		
		public QuestionRepository GetQuestionRepository() {
			return new QuestionRepository(new PuxSimpleDataAccessorSQLite<Question>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}
		
		public AnswerRepository GetAnswerRepository() {
			return new AnswerRepository(new PuxSimpleDataAccessorSQLite<Answer>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}
		
		public SectionRepository GetSectionRepository() {
			return new SectionRepository(new PuxSimpleDataAccessorSQLite<Section>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}
		
		public AssociatedQuestionRepository GetAssociatedQuestionRepository() {
			return new AssociatedQuestionRepository(new PuxSimpleDataAccessorSQLite<AssociatedQuestion>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}
		
		public TpCardRepository GetTpCardRepository() {
			return new TpCardRepository(new PuxSimpleDataAccessorSQLite<TpCardEntity>(_loggerService, _sqliteDbFileLocator, _sQLiteCipherKeySetter));
		}

		#endregion
	}
}
