-- Archive tables of the archive server stand-in (stubs/Saperion): archive tables (DDCs) with their
-- index fields, documents with named properties, elements, revisions, check-out and locks, users,
-- groups, profiles, access lists, INI sections, session globals, unique ids and server objects.
-- Runs on every database start: everything here is idempotent.

set client_min_messages = warning;

create table if not exists sap_ddc (name varchar(64) primary key);

-- Archive tables: system columns, then the index fields.
create table if not exists i_archiv (
  sysrowid bigserial primary key, sysindexstate int not null default 0, xhdoc varchar(32),
  systimestamp timestamp not null default now(), sysmodifyuser varchar(64),
  unique_dok_id varchar(40), betreff varchar(254), mandant varchar(20), auftrag varchar(40),
  akte varchar(40), bereich varchar(40), ordner varchar(40), register varchar(40),
  wi_bez varchar(254), sachbearbeiter varchar(64), dokumentdatum varchar(10));
create table if not exists i_beleg (
  sysrowid bigserial primary key, sysindexstate int not null default 0, xhdoc varchar(32),
  systimestamp timestamp not null default now(), sysmodifyuser varchar(64),
  unique_dok_id varchar(40), buchungstext varchar(254), belegnummer varchar(40),
  belegdatum varchar(10), mandant varchar(20), betrag varchar(20));
create table if not exists i_kammer (
  sysrowid bigserial primary key, sysindexstate int not null default 0, xhdoc varchar(32),
  systimestamp timestamp not null default now(), sysmodifyuser varchar(64),
  unique_dok_id varchar(40), betreff varchar(254), mandant varchar(20));
-- Search results kept per user, mask and table.
create table if not exists n_suche_vm (
  sysrowid bigserial primary key, sysindexstate int not null default 0, xhdoc varchar(32),
  systimestamp timestamp not null default now(), sysmodifyuser varchar(64),
  anmeldename varchar(64), masken_name varchar(64), kontext_tabelle varchar(64), such_selektion varchar(64));
insert into sap_ddc (name) values ('I_ARCHIV'), ('I_BELEG'), ('I_KAMMER'), ('N_SUCHE_VM') on conflict do nothing;

create table if not exists sap_document (
  doc_id bigserial primary key, hex_uid varchar(32) not null unique, ddc varchar(64), sysrowid bigint,
  name varchar(254), acl varchar(64), doc_type int not null default 3, format_name varchar(64),
  index_form varchar(64), revision int not null default 1, revision_uid varchar(32),
  checked_by varchar(128), locked_by varchar(128), link_target bigint, created timestamp not null default now());
create table if not exists sap_property (
  doc_id bigint not null, name varchar(128) not null, value text, persistent boolean not null default true,
  primary key (doc_id, name));
create table if not exists sap_element (
  doc_id bigint not null, revision int not null, pos int not null, file_name varchar(254),
  stored_path text, sub_doc_id bigint, primary key (doc_id, revision, pos));
create table if not exists xrevise (
  docrowid bigint, ddc varchar(64), xdest varchar(32), xsource varchar(32), revision int,
  revcomment text, revuser varchar(128), revdate timestamp not null default now());

create table if not exists sap_user (
  id serial primary key, name varchar(64) not null unique, full_name varchar(128), password varchar(64),
  description varchar(254), email varchar(128), os_synchr boolean not null default false,
  password_required boolean not null default false, df_present bigint not null default 0);
-- The archive's administrator account, password empty.
insert into sap_user (name, full_name, password) values ('ADMIN', 'Administrator', encode(sha256(''::bytea), 'hex'))
  on conflict do nothing;
create table if not exists sap_group (
  id serial primary key, name varchar(64) not null unique, full_name varchar(128), description varchar(254), role varchar(64));
create table if not exists sap_group_member (
  group_name varchar(64) not null, member varchar(64) not null, kind char(1) not null, primary key (group_name, member, kind));
create table if not exists sap_profile (
  name varchar(64) primary key, commands text, description varchar(254), user_specific boolean not null default false,
  is_role boolean not null default false);
create table if not exists sap_acl (name varchar(64) primary key, description varchar(254));
create table if not exists sap_acl_member (
  acl varchar(64) not null, member varchar(64) not null, kind char(1) not null, rights varchar(32), expiry varchar(10),
  primary key (acl, member, kind));

create table if not exists sap_ini (
  section varchar(128) not null, key varchar(128) not null, value text, kind int not null default 0,
  primary key (section, key));
create table if not exists sap_session (station varchar(254) primary key, user_name varchar(64), client int not null default 0);
create table if not exists sap_global (station varchar(254) not null, name varchar(128) not null, value text, primary key (station, name));
create table if not exists sap_unique_id (context varchar(128) primary key, value int not null);

create table if not exists sap_medium (
  name varchar(64) primary key, size_mb int not null default 650, read_only boolean not null default false,
  removable boolean not null default false, created timestamp not null default now());
create table if not exists sap_drive (
  name varchar(64) primary key, path text, address varchar(128), medium varchar(64));
create table if not exists sap_cache (
  name varchar(64) primary key, dir text, media_list text, is_default boolean not null default false);
create table if not exists sap_server_pool (
  name varchar(64) primary key, medium varchar(64), max_use int not null default 0, in_percent boolean not null default false);
create table if not exists sap_global_pool (
  name varchar(64) primary key, pool varchar(64), condition text, is_default boolean not null default false);

-- Masks (forms) of the archive client: a mask over an archive table, kind 1 index mask or 2 query mask,
-- and its fields in order (type 1 = input field, preset = the field's default expression). A mask with
-- no fields listed shows the index fields of its table.
create table if not exists sap_mask (name varchar(64) primary key, ddc varchar(64) not null, kind int not null default 1);
create table if not exists sap_mask_field (
  mask varchar(64) not null, pos int not null, name varchar(64) not null, type int not null default 1, preset text,
  primary key (mask, pos));
