using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace AoComponents.Model {
/// <summary>
/// Corresponds to the integer days of week based by CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek
/// </summary>
public enum DiasSemana
{
	/// <summary>
	/// Monday - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 1
	/// </summary>
	Lunes = 0, 
	/// <summary>
	/// Tuesday - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 2
	/// </summary>
	Martes = 1, 
	/// <summary>
	/// Wed - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 3
	/// </summary>
	Miercoles = 2,
	/// <summary>
	/// Thu - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 4
	/// </summary>
	Jueves = 3,
	/// <summary>
	/// Fri - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 5
	/// </summary>
	Viernes = 4,
	/// <summary>
	/// Sat - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 6
	/// </summary>
	Sabado = 5,
	/// <summary>
	/// Sun - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek = 0
	/// </summary>
	Domingo = 6 
}
}
