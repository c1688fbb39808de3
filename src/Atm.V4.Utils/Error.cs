using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Collections.Generic;

namespace SYREDOR.Errors
{
	/// <summary>
	/// Error content
	/// </summary>
	[Serializable]
	public class ErrorInfo
	{
        private DateTime _error_date;//дата ошибки
        private Exception _error_exception;//информация об ошибке
        private Assembly _error_assembly;//по какой assembly
        private string _error_author;//author
        private string _error_version;//версия приложения с которым работали
		/// <summary>
		/// Дата создания объекта со строкой ошибки
		/// </summary>
		public DateTime Date
		{
            get { return _error_date; }
            set { _error_date = value; }
		}
		/// <summary>
		/// Информация об ошибке
		/// </summary>
		public Exception ExceptionInfo
		{
            get { return _error_exception; }
            set{_error_exception=value;}
		}
		/// <summary>
		/// Assembly компонента для которой выбрасывается ошибка
		/// </summary>
		public Assembly Assembly
		{
            get { return _error_assembly; }
            set { _error_assembly = value; }
		}
        public string Author 
        {
            get { return _error_author; }
            set { _error_author = value; }
        }
        public string Version 
        {
            get { return _error_version; }
            set { _error_version = value; }
        }
		/// <summary>
		/// Заполнение 
		/// </summary>
		/// <param name="date">Дата создания объекта со строкой ошибки</param>
		/// <param name="exception">Информация об ошибке</param>
		/// <param name="assembly">Assembly компонента для одторой выбрасывается ошибка</param>
		/// <param name="author">author</param>
		/// <param name="version">версия приложения с которым работали</param>
		public ErrorInfo(DateTime date, Exception exception, Assembly assembly,string author,string version)
		{
			Date=date;
			ExceptionInfo=exception;
			Assembly=assembly;
            Author = author;
            Version = version;
		}
	}

	/// <summary>
	/// Класс для сохранения и обработки ошибок
	/// </summary>
	[Serializable]//подчеркивает класс как сериализуемый
	public class ErrorLookUp
	{
		/// <summary>
		/// A new instance starts with an empty list, but the Errors setter can replace it with
		/// null.
		/// </summary>
		private List<ErrorInfo> _errors = new List<ErrorInfo>();//список с информацией об ошибках

        public List<ErrorInfo> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

		/// <summary>
		///  Конструктор
		/// </summary>
		public ErrorLookUp()
		{
		}
		/// <summary>
		/// Извлекает данные из потока и создает объект ErrorLookUp
		/// </summary>
		/// <param name="path">Путь к файлу</param>
		/// <returns>Созданный объект из потока</returns>
		static public ErrorLookUp Open(string path)
		{
			Stream s=null;
			BinaryFormatter binFormat;

			try
			{
				// A missing file returns null, the same result as an unreadable one, so callers
				// cannot tell the two cases apart.
				if(!File.Exists(path)) return null;
				s=File.OpenRead(path);
				s.Position=0;
				binFormat=new BinaryFormatter();
				// If the file holds another type, the cast throws and the catch below turns it
				// into null.
				return (ErrorLookUp)binFormat.Deserialize(s);
			}
			catch(Exception) 
			{
				return null;
			}
			finally
			{
				if(null!=s)
				{
					s.Flush();
					s.Close();
				}
			}
		}
		/// <summary>
		/// Сохраняет объект как поток данных в файл
		/// </summary>
		/// <param name="path">Путь к файлу</param>
		/// <returns>Успешность сохранения</returns>
		public bool Save(string path)
		{
			bool saved=false;
			Stream s=null;
			try
			{
				IFormatter formatter = new BinaryFormatter(); //создания объекта IFormatter для сериализации объекта ErrorLookUp в бинарном формате
				// FileMode.Create empties an existing file before writing, and FileShare.None
				// keeps other readers out until the stream is closed.
				s = new FileStream(path,FileMode.Create,FileAccess.Write, FileShare.None); //создаем поток s для файла по пути path: если файла нету — создаем; если файл существует — очищаем; доступ для записи
				// The whole object graph is written, including every ErrorInfo with its exception
				// and assembly, so all of it must be serializable or Save returns false.
				formatter.Serialize(s,this); //объект this сериализуется(записывается) в файл через поток s
				saved = true; //успешность сохранения
			}
			catch(Exception) 
			{ 
				// The file was already truncated when the stream opened, so a false result can
				// leave it empty or partly written.
				saved=false; 
			}
			finally
			{
				if(null!=s){s.Close();}
			}
			return saved; 
		}
	}
}
