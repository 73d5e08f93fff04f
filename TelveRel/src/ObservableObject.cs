using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace TelveRel
{
  /// <summary>
  /// Classe base para implementar a interface INotifyPropertyChanged
  /// </summary>
  [DataContract]
  public class ObservableObject : INotifyPropertyChanged
  {
    /// <summary>
    /// Evento disparado durante a alteração de uma propriedade.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Atualiza o campo de forma automatica, mas antes efetua alguns testes para definir se o valor pode ser alterado.
    /// </summary>
    /// <typeparam name="T">Type genérico que deve ser especificado no momento da invocação do metodo.</typeparam>
    /// <param name="backendValue">Campo que terá seu valor atualizado.</param>
    /// <param name="newValue">Novo valor que sera atribuido ao campo.</param>
    /// <param name="name">Nome da propriedade, como a alteração é feita por um campo, o name da propriedade pode ser diferente</param>
    /// <param name="onChanged">Metodo que sera cahamado caso o campo seja alterado</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
      Justification = "The action just need to be not null before be called")]
    protected void SetValue<T>(ref T backendValue, T newValue, string name = "", Action onChanged = null)
    {
      // An equal value neither raises the event nor calls onChanged.
      if (AreEquals(backendValue, newValue))
        return;

      backendValue = newValue;
      // The field is stored before the event, so handlers read the new value. onChanged runs only
      // after the handlers.
      OnPropertyChanged(name);
      if (onChanged != null)
        onChanged();
    }

    private static bool AreEquals<T>(T a, T b)
    {
      if (typeof(T) is IEquatable<T>)
        return a.Equals(b);
      // The default comparer uses IEquatable<T> when T implements it, else Object.Equals. Two
      // nulls count as equal.
      return EqualityComparer<T>.Default.Equals(a, b);
    }

    /// <summary>
    /// Dispara o evento da interface INotifyPropertyChanged
    /// </summary>
    /// <param name="name">Nome da propriedade, pode testar antes o valor com o metodo SetValue, pois ele não envia o evento se o valor não for alterado</param>
    protected void OnPropertyChanged(string name)
    {

      // With no subscribers, nothing is raised.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }
  }
}
