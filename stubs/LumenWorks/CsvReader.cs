// Stands in for LumenWorks.Framework.IO.Csv (LumenWorksCsvReader, served by no registry):
// only the members ExcelHelper calls, the parsing is done by CsvHelper.
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Globalization;
using System.IO;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// 记录字段少于字段数时的处理
    /// </summary>
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull
    }

    /// <summary>
    /// 逐行读取CSV, 字段数取自首行(有标题时取标题行)
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly CsvParser parser;
        private readonly bool hasHeaders;
        private bool started;
        private string[] headers = new string[0];
        private string[] first;
        private string[] record;
        private int fieldCount;

        public MissingFieldAction MissingFieldAction { get; set; } = MissingFieldAction.ParseError;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            this.parser = new CsvParser(reader, new CsvConfiguration(CultureInfo.InvariantCulture) { TrimOptions = TrimOptions.Trim });
            this.hasHeaders = hasHeaders;
        }

        private void Init()
        {
            if (started)
                return;
            started = true;
            if (hasHeaders && parser.Read())
                headers = parser.Record;
            first = parser.Read() ? parser.Record : null;
            fieldCount = hasHeaders ? headers.Length : (first != null ? first.Length : 0);
        }

        public string[] GetFieldHeaders()
        {
            Init();
            return headers;
        }

        public int FieldCount
        {
            get
            {
                Init();
                return fieldCount;
            }
        }

        public bool ReadNextRecord()
        {
            Init();
            if (first != null)
            {
                record = first;
                first = null;
            }
            else
                record = parser.Read() ? parser.Record : null;
            return record != null;
        }

        public string this[int field]
        {
            get
            {
                if (field < record.Length)
                    return record[field];
                if (MissingFieldAction == MissingFieldAction.ReplaceByEmpty)
                    return "";
                if (MissingFieldAction == MissingFieldAction.ReplaceByNull)
                    return null;
                throw new IndexOutOfRangeException("CSV记录缺少第" + field + "个字段");
            }
        }

        public void Dispose()
        {
            parser.Dispose();
        }
    }
}
