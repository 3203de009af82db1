-- Example DMS users for filing from the document tray: the completing employee of the
-- example data service (Personal 4711, stubs/Torderel.Sdd/example) and the archive's ADMIN.
-- Run once: PGPASSWORD=dms psql -h 127.0.0.1 -U dms dms -f stubs/DocTrayHost/example/dms-users.sql
insert into xsusr_schema (id, anmeldename, kurzname, langname, vorname, pnr, user_status)
select 1, 'ADMIN', 'ADM', 'Administrator', '', '0', 'A' where not exists (select 1 from xsusr_schema where anmeldename = 'ADMIN');
insert into xsusr_schema (id, anmeldename, kurzname, langname, vorname, pnr, user_status)
select 2, 'MUSTER', 'EM', 'Erika Muster', 'Erika', '4711', 'A' where not exists (select 1 from xsusr_schema where pnr = '4711');
