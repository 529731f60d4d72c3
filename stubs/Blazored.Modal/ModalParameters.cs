// Stand-in for Blazored.Modal (not served here): named component parameters for a modal (null values allowed).
using System.Collections;

namespace Blazored.Modal;

public class ModalParameters : IEnumerable<KeyValuePair<string, object>>
{
    private readonly Dictionary<string, object> _values = new();

    public void Add(string parameterName, object value) => _values[parameterName] = value;

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
