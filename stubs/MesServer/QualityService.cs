// Part of the middleware server stand-in (see Program.cs): QualitySvc, the quality service
// (NordaLix.API.Quality.IContract) that QualityAPIClient calls over BasicHttpBinding at
// http://127.0.0.1:<port>/NordaLix.Server.Host/QualitySvc. It answers from the store's tables
// failuremode, qualitydispositionaction, deliverablenonconformance and deliverabledefect (loaded
// from the data file); a by-id call keeps the rows whose id, deliverableid or deliveryid column
// equals the id given, and NonconformanceFetchList runs its SQL as GetDSbySQL does. Each row
// becomes one object whose public properties take the columns of the same name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using NordaLix.API.Quality;
using NordaLix.QualityModel;

namespace MesServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class QualityService : IContract
    {
        private const string FailureModes = "failuremode";
        private const string NonConformances = "deliverablenonconformance";
        private const string Defects = "deliverabledefect";

        private readonly Store _store;

        public QualityService(Store store)
        {
            _store = store;
        }

        public IList<FailureMode> GetFailureModeList()
        {
            return Rows<FailureMode>(FailureModes, null, null);
        }

        public VFailureMode FailureModeGetByID(string id)
        {
            return Rows<VFailureMode>(FailureModes, "id", id).FirstOrDefault();
        }

        public IList<QualityDispositionAction> GetQualityDispositionActionList()
        {
            return Rows<QualityDispositionAction>("qualitydispositionaction", null, null);
        }

        public IList<DeliverableNonConformance> NonconformanceFetchList(string sql)
        {
            return Objects<DeliverableNonConformance>(_store.Sql(sql).Tables[0]);
        }

        public IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedList()
        {
            return Rows<DeliverableNonConformanceExtended>(NonConformances, null, null);
        }

        public IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedListById(string deliverableId)
        {
            return Rows<DeliverableNonConformanceExtended>(NonConformances, "deliverableid", deliverableId);
        }

        public IList<DeliverableDefectExtended> GetDefectExtendedList()
        {
            return Rows<DeliverableDefectExtended>(Defects, null, null);
        }

        public IList<DeliverableDefectExtended> GetDefectExtendedListById(string deliverableId)
        {
            return Rows<DeliverableDefectExtended>(Defects, "deliverableid", deliverableId);
        }

        public IList<DelOrderDefectExtended> GetDeliveryDefectExtendedListById(string deliveryId)
        {
            return Rows<DelOrderDefectExtended>(Defects, "deliveryid", deliveryId);
        }

        public IList<DelOrderNonConformanceExtended> GetDeliveryNonConformanceExtendedListById(string deliveryId)
        {
            return Rows<DelOrderNonConformanceExtended>(NonConformances, "deliveryid", deliveryId);
        }

        /// <summary>
        /// The table's rows, or those whose column equals the id, as objects.
        /// </summary>
        private List<T> Rows<T>(string table, string column, string id) where T : new()
        {
            return Objects<T>(_store.Select(table, r => column == null ||
                (r.Table.Columns.Contains(column) && Convert.ToString(r[column], CultureInfo.InvariantCulture) == id)));
        }

        private static List<T> Objects<T>(DataTable rows) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in rows.Rows)
            {
                T item = new T();
                foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite && rows.Columns.Contains(p.Name)))
                {
                    if (!(row[property.Name] is DBNull))
                    {
                        property.SetValue(item, Convert.ChangeType(row[property.Name], property.PropertyType, CultureInfo.InvariantCulture));
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
