// Stands in for the platform's user accounts: sign-in by e-mail address and password (kept as a bcrypt hash).
using System;
using Npgsql;

namespace PlatformApi
{
    public static class Users
    {
        const string Table = "create extension if not exists pgcrypto; create table if not exists eddsdbo.\"user\" (artifactid int primary key, emailaddress citext unique not null, passwordhash text not null, disabled smallint not null default 0)";

        /// <summary>Adds the user, or sets the password of an existing one.</summary>
        public static void Add(string emailAddress, string password)
        {
            Installer.CreateInstance();
            using (var c = Pg.Open(Pg.InstanceDatabase))
            {
                Pg.Execute(c, Table);
                Pg.Execute(c, "insert into eddsdbo.\"user\" values ((select coalesce(max(artifactid), 9000000) + 1 from eddsdbo.\"user\"), @p0, crypt(@p1, gen_salt('bf')), 0) "
                    + "on conflict (emailaddress) do update set passwordhash = excluded.passwordhash, disabled = 0", emailAddress, password);
            }
        }

        /// <summary>True when an enabled user has this e-mail address and password.</summary>
        public static bool Check(string emailAddress, string password)
        {
            if (string.IsNullOrEmpty(emailAddress) || password == null || !Pg.DatabaseExists(Pg.InstanceDatabase))
                return false;
            using (var c = Pg.Open(Pg.InstanceDatabase))
            {
                Pg.Execute(c, Table);
                return Pg.Scalar(c, "select 1 from eddsdbo.\"user\" where emailaddress = @p0 and disabled = 0 and passwordhash = crypt(@p1, passwordhash)", emailAddress, password) != null;
            }
        }
    }
}
