/*
 * Translates scheduled messages between the app model and the gateway client's ScheduledMessage
 * and NewScheduledMessage types. Outbound conversions send optional fields only when the model's
 * flags allow them, and turn each device into a DeviceActions entry. The inbound conversion
 * rebuilds those flags from which nullable fields are set. Days pass through one seven-entry map
 * in both directions. Device names on the way back come from the resolver function given to the
 * constructor.
 */
using AoComponents.Model;
using System;
using System.Collections.Generic;
using Evbeto.AIP.GateApiClient;
using System.Linq;
using AoComponents.Model.Devices;

namespace AoComponents.Services.Mensajes
{
  /// <summary>
  /// Maps scheduled messages between the app model and the gateway API model in both directions.
  /// </summary>
  public class GateModelsConverter
  {
    /// <summary>
    /// The resolver is stored and called once for each device converted by
    /// ConvertToDeviceWithActionsModel, so it must accept any MAC the gateway returns.
    /// </summary>
    public GateModelsConverter(Func<string, string> nameResolverFunc)
    {
      _nameResolverFunc = nameResolverFunc;
    }

    public ScheduledMessage ToGateModel(Model.Messages.MensajeProgramado model)
    {
      // A zero VolumenEspecial is sent as null; for example 0 becomes null, while 70 stays 70.
      // Repeat and date fields are sent only when their flag is set, so values stored under a
      // cleared flag are dropped.
      var gateModel = new ScheduledMessage
      {
        Name = model.Nombre,
        Id = model.ID,
        FileId = model.Audio,
        StartAt = model.Inicio,

        Actions = (from d in model.Dispositivos
                   select ConvertToDeviceActions(d)).ToArray(),

        DaysOfWeek = DiasSemanaToDaysOfWeek(model.Dias),
        RepeatEach = model.EsCiclo ? model.IntervaloPeriodo : default(TimeSpan?),
        RepeatUntil = model.EsCiclo ? model.FinPeriodo : default(TimeSpan?),
        DateFrom = model.EsLimitadoEnFechas ? model.FechaInicio : default(DateTime?),
        DateTo = model.EsLimitadoEnFechas ? model.FechaFin : default(DateTime?),
        SpecialVolume = model.VolumenEspecial == 0 ? default(int?) : model.VolumenEspecial,
        DurationLimit = model.DuracionLimite
      };

      return gateModel;
    }

    public NewScheduledMessage ToNewGateModel(AoComponents.Model.Messages.MensajeProgramado model)
    {
      // Matches ToGateModel field for field but carries no Id. The same output serves both create
      // and update calls, so any change to the mapping should be made in both methods.
      var gateModel = new NewScheduledMessage
      {
        Name = model.Nombre,
        FileId = model.Audio,
        StartAt = model.Inicio,
        Actions = (from d in model.Dispositivos select ConvertToDeviceActions(d)).ToArray(),
        DaysOfWeek = DiasSemanaToDaysOfWeek(model.Dias),
        RepeatEach = model.EsCiclo ? model.IntervaloPeriodo : default(TimeSpan?),
        RepeatUntil = model.EsCiclo ? model.FinPeriodo : default(TimeSpan?),
        DateFrom = model.EsLimitadoEnFechas ? model.FechaInicio : default(DateTime?),
        DateTo = model.EsLimitadoEnFechas ? model.FechaFin : default(DateTime?),
        SpecialVolume = model.VolumenEspecial == 0 ? default(int?) : model.VolumenEspecial,
        DurationLimit = model.DuracionLimite
      };

      return gateModel;
    }

    public AoComponents.Model.Messages.MensajeProgramado ToGoModel(ScheduledMessage model)
    {
      // EsCiclo depends only on RepeatEach, and EsLimitadoEnFechas only on DateFrom. Missing dates
      // become today's date. A null volume becomes 0, which reverses the outbound null-for-zero
      // rule.
      var goModel = new AoComponents.Model.Messages.MensajeProgramado
      {
        Nombre = model.Name,
        ID = model.Id,
        Inicio = model.StartAt,
        Audio = model.FileId,

        Dispositivos = (from d in model.Actions select
                             ConvertToDeviceWithActionsModel(d)).ToArray(),

        Dias = DaysOfWeekToDiasSemana(model.DaysOfWeek),
        EsCiclo = model.RepeatEach.HasValue,
        IntervaloPeriodo = model.RepeatEach.HasValue ? model.RepeatEach.GetValueOrDefault() : new TimeSpan(),
        FinPeriodo = model.RepeatUntil.HasValue ? model.RepeatUntil.GetValueOrDefault() : new TimeSpan(),
        EsLimitadoEnFechas = model.DateFrom.HasValue,
        FechaInicio = model.DateFrom.HasValue ? model.DateFrom.GetValueOrDefault() : DateTime.Now.Date,
        FechaFin = model.DateTo.HasValue ? model.DateTo.GetValueOrDefault() : DateTime.Now.Date,
        VolumenEspecial = model.SpecialVolume ?? 0,
        DuracionLimite = model.DurationLimit,
      };

      return goModel;
    }

    public DeviceWithActions ConvertToDeviceWithActionsModel(DeviceActions d)
    {
      // A null Relays list is treated as empty, so a device with no relay data still converts
      // instead of throwing.
      var r = DeviceWithActionsBuilder.ForDevice(d.Mac, GetDeviceName(d.Mac))
        .UseAudio(d.Audio)
        .WithRelays(d.Relays ?? Enumerable.Empty<int>(), true)
        .Create();

      return r;
    }

    private string GetDeviceName(string mac)
    {
      return _nameResolverFunc(mac);
    }

    /// <summary>
    /// Audio is always sent as enabled; only relays flagged true become indices.
    /// </summary>
    public DeviceActions ConvertToDeviceActions(DeviceWithActions dispositivo)
    {
      // The relay array holds only the indices that RelayIndices(true) yields from the device's
      // actions.
      return new DeviceActions
      {
        Mac = dispositivo.MAC,
        Audio = true,
        Relays = dispositivo.Actions.RelayIndices(true).ToArray()
      };
    }

    private static DayOfWeek [ ] DiasSemanaToDaysOfWeek(DiasSemana [ ] dias)
    {
      // Every DiasSemana value must be in DiasSemanaMap, or the lookup throws
      // KeyNotFoundException.
      return dias.Select(d => DiasSemanaMap [ d ]).ToArray();
    }

    private static DiasSemana [ ] DaysOfWeekToDiasSemana(DayOfWeek [ ] days)
    {
      // The reverse map is rebuilt on each call; this is safe only while the map stays one-to-one.
      var reverseDic = DiasSemanaMap.ToDictionary(ds => ds.Value, ds => ds.Key);
      // All seven DayOfWeek values appear in the map, so any valid day resolves here.
      return days.Select(d => reverseDic [ d ]).ToArray();
    }

    /// <summary>
    /// The map has exactly one entry per weekday, which keeps the reverse dictionary free of
    /// duplicate keys.
    /// </summary>
    private static Dictionary<DiasSemana, DayOfWeek> DiasSemanaMap = new Dictionary<DiasSemana, DayOfWeek>
    {
      {DiasSemana.Lunes, DayOfWeek.Monday},
      {DiasSemana.Martes, DayOfWeek.Tuesday},
      {DiasSemana.Miercoles, DayOfWeek.Wednesday},
      {DiasSemana.Jueves, DayOfWeek.Thursday},
      {DiasSemana.Viernes, DayOfWeek.Friday},
      {DiasSemana.Sabado, DayOfWeek.Saturday},
      {DiasSemana.Domingo, DayOfWeek.Sunday}
    };

    /// <summary>
    /// Set only in the constructor and read only by GetDeviceName.
    /// </summary>
    private Func<string, string> _nameResolverFunc;
  }
}
