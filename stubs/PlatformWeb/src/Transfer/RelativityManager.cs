// Stands in for the platform's RelativityManager web service: the instance settings as a data set.
using System.Data;
using System.Web.Services;

namespace PlatformWeb.Transfer
{
    [WebService(Namespace = "http://www.kCura.com/EDDS/RelativityManager")]
    public class RelativityManager : WebService
    {
        /// <summary>Table 0: Name, Section, Value of each instance setting.</summary>
        [WebMethod]
        public DataSet RetrieveRdcConfiguration()
        {
            WebApiSession.RequireUser();
            DataTable settings = TransferStore.Query("select Name::text as \"Name\", Section::text as \"Section\", Value::text as \"Value\" from eddsdbo.InstanceSetting order by ArtifactID");
            settings.TableName = "Configuration";
            var set = new DataSet("RdcConfiguration");
            set.Tables.Add(settings);
            return set;
        }
    }
}
