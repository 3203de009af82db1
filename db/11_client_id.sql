-- N_MANDANT.MANDANT_ID is the table's internal id (003 LegacyMandantModule): the master-data transfer
-- writes a client without it, so the database gives each new client the next number.
set client_min_messages = warning;

create sequence if not exists n_mandant_id_seq;
create or replace function n_mandant_id() returns trigger language plpgsql as $$
begin
  if coalesce(new.mandant_id, '') = '' then
    new.mandant_id := nextval('n_mandant_id_seq')::text;
  end if;
  return new;
end $$;
drop trigger if exists n_mandant_id on n_mandant;
create trigger n_mandant_id before insert on n_mandant for each row execute function n_mandant_id();
