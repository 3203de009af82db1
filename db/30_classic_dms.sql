-- Areas (Bereiche) of the classic DMS server stand-in (stubs/Torderel.Dms.Interop): id, name and
-- the receiver group (FuB id) an area serves. Runs on every database start: idempotent.
create table if not exists dvdms_bereich (id integer primary key, name varchar(254) not null, fub_id integer);
