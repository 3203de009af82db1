-- The internal ids of the companies and their structures (N_KZL_UNTERNEHMEN.KZL_UNT_ID, N_KZL_NL.KZL_NL_ID,
-- N_KZL_SACHGEBIET.KZL_SG_ID, N_KZL_KST.KZL_KST_ID) are the DMS's own: the master-data transfer writes a
-- new company or structure without one, so the database gives each the next number, as db/11_client_id.sql
-- does for clients.
set client_min_messages = warning;

create sequence if not exists n_kzl_unternehmen_id_seq;
create or replace function n_kzl_unternehmen_id() returns trigger language plpgsql as $$
begin
  if coalesce(new.kzl_unt_id, 0) = 0 then
    new.kzl_unt_id := nextval('n_kzl_unternehmen_id_seq');
  end if;
  return new;
end $$;
drop trigger if exists n_kzl_unternehmen_id on n_kzl_unternehmen;
create trigger n_kzl_unternehmen_id before insert on n_kzl_unternehmen for each row execute function n_kzl_unternehmen_id();

create sequence if not exists n_kzl_structure_id_seq;
create or replace function n_kzl_structure_id() returns trigger language plpgsql as $$
declare
  id_column text := tg_argv[0];
begin
  if coalesce(to_jsonb(new) ->> id_column, '') = '' then
    new := jsonb_populate_record(new, jsonb_build_object(id_column, nextval('n_kzl_structure_id_seq')::text));
  end if;
  return new;
end $$;
drop trigger if exists n_kzl_nl_id on n_kzl_nl;
create trigger n_kzl_nl_id before insert on n_kzl_nl for each row execute function n_kzl_structure_id('kzl_nl_id');
drop trigger if exists n_kzl_sachgebiet_id on n_kzl_sachgebiet;
create trigger n_kzl_sachgebiet_id before insert on n_kzl_sachgebiet for each row execute function n_kzl_structure_id('kzl_sg_id');
drop trigger if exists n_kzl_kst_id on n_kzl_kst;
create trigger n_kzl_kst_id before insert on n_kzl_kst for each row execute function n_kzl_structure_id('kzl_kst_id');
