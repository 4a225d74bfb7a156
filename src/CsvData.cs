using System.Collections.Generic;

/// <summary>
/// The rows of one CSV table under Resources, read with CSVTools.LoadAndAnalyse.
/// </summary>
public class CsvData<T> where T : new()
{
    public IList<T> Objects { get; private set; }

    public CsvData(string _fileName)
    {
        Objects = CSVTools.LoadAndAnalyse<T>(_fileName);
    }
}
