-- Index mask of the stand-in archive that the mask services (019/020) work on: the fields their
-- semantics read and fill (client, order, case file, company structure, area, folder, register,
-- topic, responsible employee). ERLEDIGUNG_BEZ carries a fixed preset. Runs on every start: idempotent.
insert into sap_mask (name, ddc, kind) values ('ABLAGE_SB', 'I_ARCHIV', 1) on conflict do nothing;
insert into sap_mask_field (mask, pos, name, type, preset)
select 'ABLAGE_SB', f.pos, f.name, 1, f.preset
from (values
  (1, 'MANDANT_ID', ''), (2, 'MANDANT_NR', ''), (3, 'MANDANT_BEZ', ''), (4, 'MANDANT_GRUPPE', ''),
  (5, 'MANDANT_VERANTW', ''), (6, 'TMP_MANDANT_ID', ''), (7, 'AUFTRAG_AJ_NR', ''), (8, 'TMP_AUFTRAG_AJ_NR', ''),
  (9, 'AUFTRAG_BEZ', ''), (10, 'AUFTRAG_VERANTW', ''), (11, 'RA_AKTEN_NR', ''), (12, 'TMP_RA_AKTEN_NR', ''),
  (13, 'RA_RUBRUM', ''), (14, 'KZL_UNT_ID', ''), (15, 'KZL_UNT_NR', ''), (16, 'KZL_UNTERNEHMEN_BEZ', ''),
  (17, 'KZL_NL_ID', ''), (18, 'KZL_NL_NR', ''), (19, 'KZL_NL_BEZ', ''), (20, 'KZL_KST_ID', ''),
  (21, 'KZL_KST_NR', ''), (22, 'KZL_KST_BEZ', ''), (23, 'KZL_SG_ID', ''), (24, 'KZL_SG_NR', ''),
  (25, 'KZL_SACHGEBIET_BEZ', ''), (26, 'ARP_BEREICH_ID', ''), (27, 'ARP_BEREICH_BEZ', ''), (28, 'ARP_ORDNER_ID', ''),
  (29, 'ARP_ORDNER_BEZ', ''), (30, 'ARP_REGISTER_ID', ''), (31, 'ARP_REGISTER_BEZ', ''), (32, 'BETREFF', ''),
  (33, 'BETREFF_EXT', ''), (34, 'TMP_BETREFF_SAVED', ''), (35, 'PA_ART_BEZ', ''), (36, 'DOKU_STATUS', ''),
  (37, 'ERLEDIGUNG_BEZ', 'IF @AUFTRAG_VERANTW <> "" ? @AUFTRAG_VERANTW : @MANDANT_VERANTW'), (38, 'WI_BEZ', ''), (39, 'VJ', ''), (40, 'VM', '')
) as f(pos, name, preset)
on conflict do nothing;
