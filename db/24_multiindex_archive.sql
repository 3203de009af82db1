-- The company fields of the archive table I_ARCHIV (the index mask ABLAGE_SB shows them) that the
-- multi-index dialog's client, order and case-file handler (018 DmsCasefileClientOrderFieldHandler)
-- writes with a client.
alter table i_archiv
  add column if not exists kzl_unt_id text,
  add column if not exists kzl_unt_nr text,
  add column if not exists kzl_unternehmen_bez text,
  add column if not exists kzl_nl_id text,
  add column if not exists kzl_nl_nr text,
  add column if not exists kzl_nl_bez text,
  add column if not exists kzl_sg_id text,
  add column if not exists kzl_sg_nr text,
  add column if not exists kzl_sachgebiet_bez text,
  add column if not exists kzl_kst_id text,
  add column if not exists kzl_kst_nr text,
  add column if not exists kzl_kst_bez text;
