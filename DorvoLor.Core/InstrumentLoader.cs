/*
 * Keeps an XML document of instrument definitions and per-connection contract lists in memory,
 * loaded from and saved to one file path. Every constructor resolves the shared logger and calls
 * Initialize, which reads the connection mapping name and loads Config. Readers such as
 * GetInstruments build IContract objects by joining "dom" entries in a named setup with
 * "instrument" elements and their per-connection mappings. Add and update methods edit Config in
 * place, and SaveInstruments must be called afterwards to write the changes back. Almost every
 * method catches its own exceptions, logs them and returns a neutral value such as false, 0, null
 * or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DorvoLor.Logger.Logging;
using StructureMap;

namespace DorvoLor.Core
{
    public class InstrumentLoader
    {
        /// <summary>
        /// Upper-cased mapping name from the connection setting, compared case-insensitively
        /// against "setup" names and mapping "type" values; null if no ConnectionSetting was found.
        /// </summary>
        private string _connection;
        /// <summary>
        /// Explicit file path; when null, load and save both fall back to the path derived from the
        /// SettingsBag, so the same file is read and written.
        /// </summary>
        private string _configFilePath;
        /// <summary>
        /// Static, so every instance shares it and each constructor overwrites it; the static
        /// helpers log through it.
        /// </summary>
        private static ILogger _logger;

        public XDocument Config { get; private set; }

        public InstrumentLoader()
        {
            _logger = ObjectFactory.GetInstance<ILogger>();
            Initialize();
        }

        /// <summary>
        /// Registers a contract in one step: load, add the instrument or its mapping, add the
        /// expiry to the connection's setup, and save once only if either step changed Config. The
        /// instrument is added before the contract.
        /// </summary>
        public InstrumentLoader(IContract future)
        {
            try
            {
                _logger = ObjectFactory.GetInstance<ILogger>();
                Initialize();
                var insertFlag = false;
                // AddNewInstrument returns 1 or 2 when something was added and 0 otherwise, so any
                // positive value counts as a change.
                if (AddNewInstrument(future) > 0)
                {
                    _logger.AddLog(LogEntryType.Info, String.Format("{0} added to symbol table (new instrument)", future.GenericSymbol));
                    insertFlag = true;
                }
                if (AddNewContract(future))
                {
                    _logger.AddLog(LogEntryType.Info, String.Format("{0} added to symbol table (new contract expiry)", future.ExpiryDate));
                    insertFlag = true;
                }
                if (insertFlag)
                {
                    SaveInstruments();
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        public InstrumentLoader(string configFilePath)
        {
            _logger = ObjectFactory.GetInstance<ILogger>();
            _configFilePath = configFilePath;
            Initialize();
        }

        /// <summary>
        /// If no ConnectionSetting is registered, _connection stays null and the later methods that
        /// upper- or lower-case it fail into their own catch blocks.
        /// </summary>
        private void Initialize()
        {
            try
            {
                var connectionSettings = ObjectFactory.GetInstance<SettingsBag>().GetObject(SettingsKeys.ConnectionSetting) as ConnectionSetting;
                if (connectionSettings != null)
                {
                    _connection = connectionSettings.Mapping.ToUpper();
                }
                LoadInstrumentPath();
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// On failure Config keeps its previous value, which is null on first load, and the readers
        /// then log and return empty results.
        /// </summary>
        public void LoadInstrumentPath()
        {
            try
            {
                var path = _configFilePath ?? Utils.GetInstrumentFilePath(ObjectFactory.GetInstance<SettingsBag>());
                Config = XDocument.Load(path);
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Only setups whose "name" equals setupName ignoring case are read; each "dom" with a
        /// genericSymbol becomes one contract, and a dom whose symbol has no instrument for
        /// connectionName is skipped.
        /// </summary>
        public IList<IContract> GetInstruments(string connectionName, string setupName)
        {
            IList<IContract> instruments = new List<IContract>();

            try
            {
                foreach (var setup in Config.Elements("settings").Elements("setups").Elements("setup").Select(setup => setup))
                {
                    var attribute = setup.Attribute("name");
                    if (attribute != null && attribute.Value.ToUpper() == setupName.ToUpper())
                    {
                        foreach (var dom in setup.Elements("dom").Select(dom => dom))
                        {
                            var domAttribute = dom.Attribute("genericSymbol");
                            if (domAttribute != null)
                            {
                                var future = CreateFuture(connectionName, domAttribute.Value);

                                if (future != null)
                                {
                                    future.ExpiryCode = GetAttributeValue(dom, "expiryCode");
                                    // Local joins the instrument's genericSymbol and the dom's
                                    // expiryCode, e.g. "ES" and "H" give "ESH"; a missing
                                    // expiryCode adds an empty string.
                                    future.Local = future.GenericSymbol + GetAttributeValue(dom, "expiryCode");
                                    future.ExpiryDate = GetAttributeValue(dom, "expiryDate");
                                    future.DefaultTradeSize = GetAttributeValue(dom, "defaultTradeSize").ToInt();

                                    instruments.Add(future);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // An exception ends the loop, but the contracts already added are still returned.
                _logger.AddLog(LogEntryType.Error, "No symbols loaded: " + x.Message);
            }

            return instruments;
        }

        /// <summary>
        /// Returns 1 when a new connection mapping was added to an existing instrument, 2 when a
        /// whole new instrument was added, and 0 when nothing changed or an error occurred.
        /// </summary>
        public int AddNewInstrument(IContract future)
        {
            try
            {
                int result;
                // The symbol match ignores case; an instrument element without a genericSymbol
                // attribute throws here, and the catch returns 0.
                var matchedInstruments = Config.Elements("settings").Elements("instruments").Elements("instrument").
                    Where(instrument => instrument.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()));

                if (matchedInstruments.Count() > 0)
                {
                    result = AddNewInstrumentMapping(future, matchedInstruments) ? 1 : 0;
                }
                else
                {
                    if (AddNewInstrumentAndMapping(future))
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 0;
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return 0;
        }

        /// <summary>
        /// Writes the whole Config to the same path resolution used when loading; failures are
        /// logged with a hint instead of being thrown.
        /// </summary>
        public void SaveInstruments()
        {
            try
            {
                var settingsBag = ObjectFactory.GetInstance<SettingsBag>();
                Config.Save(_configFilePath ?? Utils.GetInstrumentFilePath(settingsBag));
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
                _logger.AddLog(LogEntryType.Info, String.Format("Error saving instrument to symbol archive."));
                _logger.AddLog(LogEntryType.Info, String.Format("Try adding symbol using Symbol Utility."));
            }
        }

        /// <summary>
        /// Adds a "dom" to the connection's setup only if no dom under that setup has the same
        /// genericSymbol, expiryCode and expiryDate. These three are compared with exact case,
        /// while the setup name ignores case.
        /// </summary>
        public bool AddNewContract(IContract future)
        {
            try
            {
                var result = false;
                var contract = Config.Elements("settings").Elements("setups").Elements("setup").Elements("dom").
                                  Where(d => d.Attribute("genericSymbol").Value.Equals(future.GenericSymbol) &&
                                             d.Attribute("expiryCode").Value.Equals(future.ExpiryCode) &&
                                             d.Attribute("expiryDate").Value.Equals(future.ExpiryDate) &&
                                             d.Parent.Attribute("name").Value.ToUpper().Equals(_connection.ToUpper()));

                if (!contract.Any())
                {
                    // New contracts get defaultTradeSize "1" and fixed x, y and h values, whatever
                    // the caller's contract holds.
                    var newContract = new XElement("dom",
                        new XAttribute("genericSymbol", future.GenericSymbol),
                        new XAttribute("expiryCode", future.ExpiryCode),
                        new XAttribute("expiryDate", future.ExpiryDate),
                        new XAttribute("defaultTradeSize", "1"),
                        new XAttribute("x", "1"),
                        new XAttribute("y", "0"),
                        new XAttribute("h", "-1"));

                    // First throws when no setup matches the connection, so the catch logs and
                    // returns false with nothing added.
                    Config.Elements("settings").Elements("setups").Elements("setup").
                        First(c => c.Attribute("name").Value.ToUpper().Equals(_connection.ToUpper())).Add(newContract);

                    result = true;
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Rewrites the attributes and the current connection's mapping of each instrument whose
        /// genericSymbol matches ignoring case. Returns true if at least one matched.
        /// </summary>
        public bool UpdateInstrument(IContract future)
        {
            try
            {
                var result = false;

                var instruments = Config.Elements("settings").Elements("instruments").Elements("instrument").
                    Where(instrument => instrument.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()));

                foreach (var instrument in instruments)
                {
                    if (instrument.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()))
                    {
                        UpdateInstrumentAttributes(future, instrument);
                        UpdateInstrumentMapping(future, instrument);

                        var instrumentMatch = Config.Elements("settings").Elements("instruments").Elements("instrument").
                            FirstOrDefault(i => i.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()));

                        if (instrumentMatch != null)
                        {
                            instrumentMatch.ReplaceWith(instrument);
                        }
                        result = true;
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Only the first dom in the connection's setup whose genericSymbol matches ignoring case
        /// is rewritten; its defaultTradeSize and x, y and h are reset to the fixed defaults.
        /// </summary>
        public bool UpdateContract(IContract future)
        {
            try
            {
                var result = false;

                var setup = Config.Elements("settings").Elements("setups").Elements("setup").
                    FirstOrDefault(s => s.Attribute("name").Value.ToUpper().Equals(_connection.ToUpper()));

                if (setup == null)
                {
                    return false;
                }

                foreach (var contract in setup.Elements("dom"))
                {
                    if (contract.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()))
                    {
                        contract.ReplaceAttributes(
                            new XAttribute("genericSymbol", future.GenericSymbol),
                            new XAttribute("expiryCode", future.ExpiryCode),
                            new XAttribute("expiryDate", future.ExpiryDate),
                            new XAttribute("defaultTradeSize", "1"),
                            new XAttribute("x", "1"),
                            new XAttribute("y", "0"),
                            new XAttribute("h", "-1"));
                        result = true;
                        break;
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Joins each instrument that has a "class" and the requested symbol with its child
        /// elements whose "type" equals connectionName ignoring case, and builds a Future from the
        /// first such pair or returns null. Instrument-level fields come from the instrument, and
        /// symbol, exchange and price correction come from the mapping.
        /// </summary>
        private Future CreateFuture(string connectionName, string genericSymbol)
        {
            try
            {
                var longform = Config.Elements("settings").Elements("instruments").Elements("instrument").
                    Where(e =>
                    {
                        var symbolAttribute = e.Attribute("genericSymbol");
                        return e.Attribute("class") != null && (symbolAttribute != null && symbolAttribute.Value.ToUpper() == genericSymbol.ToUpper());
                    }).
                    Select(instrument => instrument).
                    SelectMany(instrument => instrument.Elements(), (instrument, mapping) => new { instrument, mapping }).
                    Where(c => GetAttributeValue(c.mapping, "type").ToUpper() == connectionName.ToUpper()).
                    Select(c => new Future
                    {
                        GenericSymbol = GetAttributeValue(c.instrument, "genericSymbol"),
                        Symbol = GetAttributeValue(c.mapping, "symbol"),
                        Class = GetAttributeValue(c.instrument, "class"),
                        Exchange = GetAttributeValue(c.mapping, "exchange"),
                        Digits = GetAttributeValue(c.instrument, "digits").ToInt(),
                        Increment = Decimal.Parse(GetAttributeValue(c.instrument, "increment"), CultureInfo.InvariantCulture),
                        Multiplier = Decimal.Parse(GetAttributeValue(c.instrument, "multiplier"), CultureInfo.InvariantCulture),
                        Name = GetAttributeValue(c.instrument, "name"),
                        PriceCorrection = GetAttributeValue(c.mapping, "pricecorrection").ToInt(),
                        RthOpen = GetAttributeValue(c.instrument, "open"),
                        RthClose = GetAttributeValue(c.instrument, "close")
                    });

                return longform.FirstOrDefault();
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        /// <summary>
        /// Builds a complete "instrument" with one mapping for the current connection and appends
        /// it under settings/instruments. Returns false if either element is missing.
        /// </summary>
        private bool AddNewInstrumentAndMapping(IContract future)
        {
            try
            {
                var derivative = new XElement("instrument");
                derivative.Add(new XAttribute("genericSymbol", future.GenericSymbol));
                derivative.Add(new XAttribute("name", future.Name));
                derivative.Add(new XAttribute("class", future.Class));
                derivative.Add(new XAttribute("increment", future.Increment));
                derivative.Add(new XAttribute("multiplier", future.Multiplier));
                derivative.Add(new XAttribute("digits", future.Digits));
                derivative.Add(new XAttribute("open", future.RthOpen));
                derivative.Add(new XAttribute("close", future.RthClose));
                derivative.Add(GetInstrumentMapping(future));

                var appSettings = Config.Element("settings");
                if (appSettings == null)
                {
                    return false;
                }

                var instruments = appSettings.Element("instruments");
                if (instruments != null)
                {
                    instruments.Add(derivative);
                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Adds a mapping for the current connection only when the instrument has no child whose
        /// "type" equals the lower-cased connection name exactly, which is how GetInstrumentMapping
        /// writes it.
        /// </summary>
        private bool AddNewInstrumentMapping(IContract future, IEnumerable<XElement> existingInstruments)
        {
            try
            {
                var result = false;

                var instrument = existingInstruments.FirstOrDefault(x => x.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper()));
                if (instrument == null)
                {
                    return false;
                }

                // Add mapping to new connection type/exchange
                var exists = instrument.Elements().FirstOrDefault(x => x.Attribute("type").Value.Equals(_connection.ToLower()));
                if (exists == null)
                {
                    var newMapping = GetInstrumentMapping(future);
                    // The mapping is appended to the first matching instrument in Config itself
                    // rather than to the element passed in.
                    Config.Elements("settings").Elements("instruments").Elements("instrument").
                        First(c => c.Attribute("genericSymbol").Value.ToUpper().Equals(future.GenericSymbol.ToUpper())).Add(newMapping);
                    result = true;
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// ReplaceAttributes drops every existing attribute, so attributes not listed here are
        /// lost.
        /// </summary>
        private static void UpdateInstrumentAttributes(IContract future, XElement instrument)
        {
            try
            {
                instrument.ReplaceAttributes(
                    new XAttribute("genericSymbol", future.GenericSymbol),
                    new XAttribute("name", future.Name),
                    new XAttribute("class", future.Class),
                    new XAttribute("increment", future.Increment),
                    new XAttribute("multiplier", future.Multiplier),
                    new XAttribute("digits", future.Digits),
                    new XAttribute("open", future.RthOpen),
                    new XAttribute("close", future.RthClose));
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Rewrites each mapping for the current connection, then appends a new one if none exists,
        /// so afterwards the instrument has a mapping for this connection unless an exception
        /// occurred.
        /// </summary>
        private void UpdateInstrumentMapping(IContract future, XElement instrument)
        {
            try
            {
                foreach (var mapping in instrument.Elements("mapping"))
                {
                    if (mapping.Attribute("type").Value.ToUpper().Equals(_connection.ToUpper()))
                    {
                        mapping.ReplaceAttributes(
                            new XAttribute("type", _connection.ToLower()),
                            new XAttribute("symbol", future.Symbol.ToUpper()),
                            new XAttribute("exchange", future.Exchange),
                            new XAttribute("pricecorrection", future.PriceCorrection));
                    }
                }

                // If none match, add the connection/exchange mapping
                if (instrument.Elements("mapping").FirstOrDefault(m => m.Attribute("type").Value.ToUpper().Equals(_connection.ToUpper())) == null)
                {
                    instrument.Add(GetInstrumentMapping(future));
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Writes "type" lower-cased and "symbol" upper-cased; returns null if building fails, for
        /// example when _connection is null.
        /// </summary>
        private XElement GetInstrumentMapping(IContract future)
        {
            try
            {
                return new XElement("mapping",
                    new XAttribute("type", _connection.ToLower()),
                    new XAttribute("symbol", future.Symbol.ToUpper()),
                    new XAttribute("exchange", future.Exchange),
                    new XAttribute("pricecorrection", future.PriceCorrection));
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string, not null, for a missing attribute, so callers can call ToUpper
        /// or concatenate without null checks.
        /// </summary>
        private static string GetAttributeValue(XElement element, XName name)
        {
            try
            {
                var attribute = element.Attribute(name);
                if (attribute != null)
                {
                    return attribute.Value;
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            return String.Empty;
        }
    }
}
